/*
 * Plays its clip through SoundManager one frame after each enable, and for looping clips stops the
 * shared source on disable.
 */
using System.Collections;
using UnityEngine;

public class EnableSound : MonoBehaviour
{
    public AudioClip myClip;
    public float myVolume = 1f;
    public bool myLoop = false;

    void OnEnable()
    {
        StartCoroutine(DelayPlay());
    }

    IEnumerator DelayPlay()
    {
        yield return 0;
        Play();
    }

    public void Play()
    {
        if (myClip == null)
        {
            return;
        }

        var popup = GetComponentInParent<PopupWindow>() != null;
        SoundManager.Instance.Play(myClip, myVolume, myLoop);
    }

    private void OnDisable()
    {
        if (myLoop && SoundManager.Instance != null)
        {
            // Stops only while the shared source still holds this clip, so a different sound
            // started since keeps playing.
            if(SoundManager.Instance.myAudioSource.clip == myClip)
            {
                SoundManager.Instance.Stop();
            }
        }
    }
}
