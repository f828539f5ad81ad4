// Stand-in for UnityEngine.Audio's AudioMixer and AudioMixerGroup: nothing is mixed; a mixer keeps
// the exposed parameters set on it.
using System.Collections.Generic;

namespace UnityEngine.Audio
{
	public class AudioMixer : Object
	{
		private readonly Dictionary<string, float> myParameters = new Dictionary<string, float>();

		public bool SetFloat(string name, float value)
		{
			myParameters[name] = value;
			return true;
		}
	}

	public class AudioMixerGroup : Object
	{
	}
}
