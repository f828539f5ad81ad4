/*
 * Plays a clip through an assigned AudioSource, which wake sets to non-spatial and no auto-play,
 * or otherwise through the shared sound manager with the stored volume and loop flag; Stop follows
 * the same routing.
 */
using UnityEngine;
using System.IO;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;

public partial class UISound : MonoBehaviour
{
    public AudioSource myAudioSource;
    public AudioClip myClip;
    public bool myLoop;
    public float myVolume = 1;
    protected CSLeaker __leaker;

    void Awake()
    {
        __leaker = CSLeaker.Create(this);

        if (myAudioSource!=null)
        {
            myAudioSource.playOnAwake = false;
            myAudioSource.spatialBlend = 0;
        }
    }

    public void Play()
    {
        if (myAudioSource!=null)
        {
            // A null clip keeps whatever clip the source already holds.
            if (myClip!=null)
                myAudioSource.clip = myClip;
            myAudioSource.Play();
        }
        else
        {
            if (myClip==null)
                return;
            var window = GetComponentInParent<PopupWindow>();
            if (window!=null)
            {
                SoundManager.Instance.Play(myClip, myVolume, myLoop);
            }
            else
            {
                SoundManager.Instance.Play(myClip, myVolume, myLoop);
            }
        }
    }

    public void Stop()
    {
        if (myAudioSource!=null)
        {
            myAudioSource.Stop();
        }
        else
        {
            SoundManager.Instance.Stop();
        }
    }

    /// <summary>
    /// Only clip and volume are copied; the target keeps its own loop flag and audio source.
    /// </summary>
    public void Clone(UISound sound)
    {
        sound.myClip = myClip;
        sound.myVolume = myVolume;
    }
}
