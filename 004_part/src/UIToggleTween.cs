/*
 * When the value changes, completes the tweens on the opposite object and restarts the tweens on
 * ToggleOnTween when on, or on ToggleOffTween when off.
 */
using DG.Tweening;
using UnityEngine;

public class UIToggleTween : UIToggleStatusBase
{
    public GameObject ToggleOnTween;
    public GameObject ToggleOffTween;

    public override void SetValue(bool value)
    {
        if (value)
        {
            DOTween.Complete(ToggleOffTween, false);
            DOTween.Restart(ToggleOnTween);
        }
        else
        {
            DOTween.Complete(ToggleOnTween, false);
            DOTween.Restart(ToggleOffTween);
        }
    }
}
