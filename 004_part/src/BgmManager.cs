/*
 * Plays background music on one AudioSource through a static instance, switching tracks by fading
 * the old one out and the new one in with coroutines. Play records the request as the target, and
 * optionally as the default that ResumeDef restores. It then runs DoPlay at once or after
 * DoFadeout. Output volume is myVolume times myFadeValue, the 0 to 1 level that both fades drive,
 * and each fade stops any running coroutine first.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.Audio;

[RequireComponent(typeof(AudioSource))]
public class BgmManager : MonoBehaviour
{
    public static BgmManager Instance;
    AudioSource myAudioSource;

    float myVolume = 1;
    /// <summary>
    /// Starts at 0, so the first Play skips the fade-out.
    /// </summary>
    float myFadeValue;

    float myTargetVolume;
    AudioClip myTargetClip;
    float myTargetFadeTime;
    bool myTargetLoop;
    AudioMixerGroup myTargetGroup;

    float myDefVolume;
    AudioClip myDefClip;
    float myDefFadeOutTime;
    float myDefFadeInTime;
    bool myDefLoop;
    AudioMixerGroup myDefGroup;
    AudioMixerGroup myOriginGroup;

    void Awake()
    {
        Instance = this;
        myAudioSource = GetComponent<AudioSource>();
        // Captured before any Play so DoPlay can fall back to it when a request gives no group.
        myOriginGroup = myAudioSource.outputAudioMixerGroup;
    }

    private void OnDestroy()
    {
        Instance = null;
    }

    void UpdateVolume()
    {
        myAudioSource.volume = myVolume * myFadeValue;
    }

    public void Play(AudioClip clip, float volume, float fadeoutTime, float fadeinTime, bool loop,
        AudioMixerGroup group, bool def)
    {
        myTargetClip = clip;
        myTargetVolume = volume;
        myTargetFadeTime = fadeinTime;
        myTargetLoop = loop;
        myTargetGroup = group;

        if (def)
        {
            myDefClip = clip;
            myDefVolume = volume;
            myDefFadeOutTime = fadeoutTime;
            myDefFadeInTime = fadeinTime;
            myDefLoop = loop;
            myDefGroup = group;
        }

        // When nothing is audible, for example after a finished fade-out, or no fade-out time is
        // given, the switch happens at once.
        if (myFadeValue == 0 || fadeoutTime == 0)
        {
            DoPlay();
            return;
        }
        Fadeout(fadeoutTime, () =>
        {
            DoPlay();
        });
    }

    public void ResumeDef()
    {
        // def is false here so replaying the defaults leaves them unchanged.
        Play(myDefClip, myDefVolume, myDefFadeOutTime, myDefFadeInTime, myDefLoop, myDefGroup, false);
    }

    void DoPlay()
    {
        StopAllCoroutines();
        myAudioSource.clip = myTargetClip;
        myAudioSource.loop = myTargetLoop;
        if (myTargetGroup != null)
        {
            myAudioSource.outputAudioMixerGroup = myTargetGroup;
        }
        else
        {
            myAudioSource.outputAudioMixerGroup = myOriginGroup;
        }
        myVolume = myTargetVolume;
        if (myTargetFadeTime <= 0)
        {
            myFadeValue = 1;
            UpdateVolume();
        }
        else
        {
            Fadein(myTargetFadeTime);
        }

        if (myAudioSource.enabled)
        {
            myAudioSource.Play();
        }
    }

    public void Fadeout(float time, Action callback = null)
    {
        StopAllCoroutines();
        StartCoroutine(DoFadeout(time, callback));
    }

    public void Resume(float fadeinTime)
    {
        myTargetFadeTime = fadeinTime;
        DoPlay();
    }

    IEnumerator DoFadeout(float time, Action callback)
    {
        var dt = 0f;
        var start = myFadeValue;
        // Fade time shrinks in proportion to the current level to keep the ramp speed steady; from
        // level 0.5 with time 1, the level falls from 0.5 to 0 over 0.5 s.
        time *= start;
        // The do-while runs at least one frame, so even a zero time ends at level 0 before the
        // callback.
        do
        {
            dt += Time.deltaTime;
            myFadeValue = start * Mathf.Max(0, 1 - dt / time);
            UpdateVolume();
            yield return 0;
        } while (dt < time);
        if (callback != null)
        {
            callback();
        }
    }

    void Fadein(float time)
    {
        StopAllCoroutines();
        StartCoroutine(DoFadein(time));
    }

    IEnumerator DoFadein(float time)
    {
        var dt = 0f;
        do
        {
            dt += Time.deltaTime;
            // The level rises linearly from 0 and stops at 1; with time 2, a quarter second in
            // gives 0.125.
            myFadeValue = Mathf.Min(1, dt / time);
            UpdateVolume();
            yield return 0;
        } while (dt < time);
    }
}
