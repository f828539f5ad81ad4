/*
 * On Start, plays one randomly chosen clip through BgmManager at the volume with the same index,
 * and can restore the manager's default music when destroyed.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Audio;

public class BgmList : MonoBehaviour
{
    public AudioClip[] myClips;
    public float[] myVolumes;
    public float myFadeoutTime = 0.5f;
    public float myFadeinTime = 1;
    public bool myLoop = true;
    public float myMinInterval;
    public float myMaxInterval;
    public AudioMixerGroup myGroup;
    public bool myResumeOnEnd = false;

    private void Start()
    {
        Play();
    }

    private void Play()
    {
        GetClip(out var clip, out var volume);
        BgmManager.Instance.Play(clip, volume, myFadeoutTime, myFadeinTime, myLoop, myGroup, !myResumeOnEnd);
    }

    IEnumerator NextBgm()
    {
        // The float Random.Range picks a delay from myMinInterval to myMaxInterval inclusive, then
        // a fresh random clip is played.
        yield return new WaitForSeconds(UnityEngine.Random.Range(myMinInterval, myMaxInterval));
        Play();
    }

    void GetClip(out AudioClip clip, out float volume)
    {
        // The integer Random.Range excludes its upper bound, so i runs from 0 to Length-1, and
        // myVolumes needs at least as many entries as myClips.
        var i = UnityEngine.Random.Range(0, myClips.Length);
        clip = myClips[i];
        volume = myVolumes[i];
    }

    private void OnDestroy()
    {
        if (myResumeOnEnd && BgmManager.Instance != null)
        {
            BgmManager.Instance.ResumeDef();
        }
    }
}
