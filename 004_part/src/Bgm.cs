/*
 * Each time it is enabled with myPlayOnStart set, sends its clip and fade settings to BgmManager;
 * with myResumeOnEnd set, it asks the manager to return to its default music on disable.
 */
using UnityEngine;
using UnityEngine.Audio;

public class Bgm : MonoBehaviour
{
    public AudioClip myClip;
    public float myVolume = 1;
    public float myFadeoutTime = 0.5f;
    public float myFadeinTime = 1;
    public AudioMixerGroup myGroup;

    public bool myPlayOnStart = true;
    public bool myLoop = true;
    public bool myResumeOnEnd = false;

    private void OnEnable()
    {
        if (myPlayOnStart)
        {
            Play();
        }
    }

    public void Play()
    {
        // A null clip fades out whatever music is playing instead of starting a new track.
        if (myClip == null)
        {
            BgmManager.Instance.Fadeout(myFadeoutTime);
            return;
        }
        // Passing !myResumeOnEnd as def keeps a temporary track from being stored as the default
        // that ResumeDef later restores.
        BgmManager.Instance.Play(myClip, myVolume, myFadeoutTime, myFadeinTime, myLoop, myGroup, !myResumeOnEnd);
    }

    private void OnDisable()
    {
        if (myResumeOnEnd)
        {
            if (BgmManager.Instance != null)
            {
                BgmManager.Instance.ResumeDef();
            }
        }
    }
}
