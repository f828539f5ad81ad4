/*
 * When the Button on the same GameObject is clicked, switches the background music to its clip
 * without looping.
 */
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;

public class ButtonBgm : MonoBehaviour
{
    public AudioClip myClip;
    public float myVolume = 1;
    public bool myDef = true;
    public AudioMixerGroup myGroup;

    protected CSLeaker __leaker;
    
    void Awake()
    {
        __leaker = CSLeaker.Create(this);
        var btn = GetComponent<Button>();
        if (btn == null)
        {
            return;
        }

        btn.onClick.AddListener(HandleOnClick);
    }

    void HandleOnClick()
    {
        // Zero fade times make BgmManager cut straight to the new track at full level.
        BgmManager.Instance.Play(myClip, myVolume, 0, 0, false, myGroup, myDef);
    }
}
