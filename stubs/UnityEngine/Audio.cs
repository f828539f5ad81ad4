// Stand-in for UnityEngine.AudioSource: sound only plays here, so the source
// keeps its clip and settings and reads as playing between Play and Stop.
using UnityEngine.Audio;

namespace UnityEngine
{
	public class AudioSource : Behaviour
	{
		[SerializeField] private AudioClip myClip;
		[SerializeField] private bool myLoop;
		[SerializeField] private float myVolume = 1f;
		[SerializeField] private bool myPlayOnAwake = true;
		[SerializeField] private float mySpatialBlend;
		[SerializeField] private AudioMixerGroup myOutputAudioMixerGroup;
		private bool myPlaying;

		public AudioClip clip
		{
			get => myClip;
			set => myClip = value;
		}

		public bool loop
		{
			get => myLoop;
			set => myLoop = value;
		}

		public float volume
		{
			get => myVolume;
			set => myVolume = Mathf.Clamp01(value);
		}

		public bool playOnAwake
		{
			get => myPlayOnAwake;
			set => myPlayOnAwake = value;
		}

		public float spatialBlend
		{
			get => mySpatialBlend;
			set => mySpatialBlend = Mathf.Clamp01(value);
		}

		public AudioMixerGroup outputAudioMixerGroup
		{
			get => myOutputAudioMixerGroup;
			set => myOutputAudioMixerGroup = value;
		}

		/// <summary>
		/// The flag stays true until Stop. In Unity a clip that does not loop stops reading as
		/// playing when it ends.
		/// </summary>
		public bool isPlaying => myPlaying && isActiveAndEnabled;

		public void Play() => myPlaying = myClip != null;

		public void Stop() => myPlaying = false;
	}
}
