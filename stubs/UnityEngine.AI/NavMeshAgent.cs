// Stand-in for UnityEngine.AI's NavMeshAgent: there is no baked navmesh here, so the ground is
// open everywhere and Move shifts the agent's object by the offset.
namespace UnityEngine.AI
{
	public class NavMeshAgent : Behaviour
	{
		public int areaMask { get; set; } = -1;

		public void Move(Vector3 offset)
		{
			transform.position += offset;
		}
	}
}
