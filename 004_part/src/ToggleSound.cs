/*
 * When the Toggle on the same GameObject changes, plays a click sound through SoundManager, by
 * default only when the toggle turns on.
 */
using UnityEngine;
using UnityEngine.UI;

public class ToggleSound : MonoBehaviour
{
    public AudioClip myClip;
    public float myVolume = 1f;

    protected CSLeaker __leaker;
    
    public bool myOnlyPlayWhileOn = true;

    void Awake()
    {
        __leaker = CSLeaker.Create(this);
        var toggle = GetComponent<Toggle>();
        if (toggle == null)
        {
            return;
        }

        toggle.onValueChanged.AddListener(HandleOnValueChanged);
    }

    void HandleOnValueChanged(bool on)
    {
        // Works out to !myOnlyPlayWhileOn || on, so with the flag cleared, turning the toggle off
        // also plays the sound.
        if (!myOnlyPlayWhileOn || myOnlyPlayWhileOn && on)
        {
            if (SoundManager.Instance != null)
            {
                SoundManager.Instance.PlayClick(myClip, myVolume);
            }
        }
    }
}
