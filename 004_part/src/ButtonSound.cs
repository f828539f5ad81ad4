/*
 * When the Button on the same GameObject is clicked, plays its clip through SoundManager's click
 * source, and removes that listener when destroyed.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonSound : MonoBehaviour
{
    public AudioClip myClip;
    public float myVolume = 1f;

    protected CSLeaker __leaker;
    
    Button myBtn;

    void Awake()
    {
        __leaker = CSLeaker.Create(this);
        myBtn = GetComponent<Button>();
        // Without a Button nothing is hooked up, and OnDestroy then has nothing to remove.
        if (myBtn == null)
        {
            return;
        }
        myBtn.onClick.AddListener(HandleOnClick);
    }

    void HandleOnClick()
    {
        if (SoundManager.Instance != null)
        {
            SoundManager.Instance.PlayClick(myClip, myVolume);
        }
    }

    void OnDestroy()
    {
        if (myBtn != null)
        {
            myBtn.onClick.RemoveListener(HandleOnClick);
        }
    }
}
