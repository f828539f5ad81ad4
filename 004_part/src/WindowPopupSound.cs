/*
 * Window handler that, on open, waits 0.1 seconds in a coroutine and then plays the configured
 * clip through the shared sound manager; closing does nothing.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;

public partial class WindowPopupSound : MonoBehaviour,IWindowHandler
{
    public AudioClip myClip;
    public bool myLoop;
    public float myVolume = 1;
    public void OnOpen(object data)
    {
        StartCoroutine(DelayPlay());
    }

    public void OnClose()
    {
    }

    IEnumerator DelayPlay()
    {
        // WaitForSeconds uses scaled time, so a zero time scale holds the sound back indefinitely.
        yield return new WaitForSeconds(0.1f);
        Play();
    }

    public void Play()
    {
        // Nothing plays when no clip is set.
        if (myClip==null)
            return;
        var window = GetComponentInParent<PopupWindow>();
        if (window!=null)
        {
            SoundManager.Instance.Play(myClip, myVolume,myLoop);
        }
        else
        {
            SoundManager.Instance.Play(myClip, myVolume, myLoop);
        }
    }
}
