// Stand-in for Cinemachine's CinemachineImpulseSource: there is no camera to shake, so an impulse
// does nothing.
using UnityEngine;

namespace Cinemachine
{
	public class CinemachineImpulseSource : MonoBehaviour
	{
		public void GenerateImpulse()
		{
		}
	}
}
