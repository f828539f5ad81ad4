/*
 * When Play is called, sends its clip and fade settings to BgmManager, or does nothing if no
 * manager exists; with myDef set, the track becomes the one ResumeDef restores.
 */
using UnityEngine;
using UnityEngine.Audio;

public class UIBgm : MonoBehaviour
{
    public AudioClip myClip;
    public float myVolume = 1;
    public float myFadeoutTime;
    public float myFadeinTime;
    public bool myLoop;
    public AudioMixerGroup myGroup;
    public bool myDef = true;

    protected CSLeaker __leaker;
    
    void Awake()
    {
        __leaker = CSLeaker.Create(this);
    }

    public void Play()
    {
        if (BgmManager.Instance != null)
        {
            BgmManager.Instance.Play(myClip, myVolume, myFadeoutTime, myFadeinTime, myLoop, myGroup, myDef);
        }
    }
}
