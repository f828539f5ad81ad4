/*
 * Plays its clip through SoundManager each time the component is disabled, unless no clip is set
 * or no manager exists.
 */
using UnityEngine;

public class DisableSound : MonoBehaviour
{
    public AudioClip myClip;
    public float myVolume = 1f;

    void OnDisable()
    {
        if (myClip == null)
        {
            return;
        }

        if (SoundManager.Instance == null)
        {
            return;
        }

        var popup = GetComponentInParent<PopupWindow>() != null;
        SoundManager.Instance.Play(myClip, myVolume);
    }
}
