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

		public bool GetFloat(string name, out float value)
		{
			return myParameters.TryGetValue(name, out value);
		}
	}

	public class AudioMixerGroup : Object
	{
	}
}
