/*
 * Plays sounds on two AudioSources through a static instance, one for general sounds and one for
 * clicks, with optional looping.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class SoundManager : MonoBehaviour
{
    public static SoundManager Instance;
    public AudioSource myAudioSource;
    public AudioSource myAudioSourceClick;
    float myVolume = 1f;

    void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// A zero volume disables myAudioSource, which silences it and makes later calls skip Play on
    /// it until a positive volume enables it again.
    /// </summary>
    void UpdateVolume()
    {
        myAudioSource.volume = myVolume;

        myAudioSource.enabled = myAudioSource.volume > 0;
    }

    private void OnDestroy()
    {
        Instance = null;
    }

    public void Play(AudioClip clip, float volume, bool loop = false)
    {
        _Play(myAudioSource, clip, volume, loop);
    }

    public void PlayClick(AudioClip clip, float volume, bool loop = false)
    {
        _Play(myAudioSourceClick, clip, volume, loop);
    }

    public void _Play(AudioSource source, AudioClip clip, float volume, bool loop)
    {
        if (clip == null)
        {
            return;
        }
        // The stored volume goes to myAudioSource whichever source this call plays on.
        myVolume = volume;
        UpdateVolume();
        source.clip = clip;
        source.loop = loop;
        if (source.enabled)
        {
            source.Play();
        }
    }

    public void Stop()
    {
        myVolume = 0;
        UpdateVolume();
    }
}
