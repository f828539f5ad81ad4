/*
 * Plays its clip through SoundManager's click source on each pointer click on this UI element.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class UIClickSound : MonoBehaviour, IPointerClickHandler
{
    public AudioClip myClip;
    public float myVolume = 1;

    public void OnPointerClick(PointerEventData eventData)
    {
        SoundManager.Instance.PlayClick(myClip, myVolume);
    }
}
