/*
 * At Awake, rebuilds this object's enable effect and sounds from the components on myPrefab. Any
 * existing UIEnableEffect and its tweeners are destroyed, and a fresh UIEnableEffect is added.
 * Each template tweener is cloned by adding a component of its runtime type and copying settings
 * into it. Each of the three sound types is added or reused and then copied when the template has
 * one, and destroyed when it does not.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIEnableEffectPrefab : MonoBehaviour
{
    public GameObject myPrefab;

    public UIEnableEffect myEffect;

    public EnableSound myEnableSound;

    public DisableSound myDisableSound;

    public WindowPopupSound myPopupSound;

    private void Awake()
    {
        if (myEffect != null)
        {
            foreach (var t in myEffect.myTweenerList)
            {
                if (t != null)
                {
                    Destroy(t);
                }
            }
            // Unity defers Destroy to the end of the frame, so the old components still exist
            // while the new ones are added below.
            Destroy(myEffect);
        }

        myEffect = gameObject.AddComponent<UIEnableEffect>();
        // myPrefab must carry a UIEnableEffect; otherwise this is null and the loop below throws.
        var prefab = myPrefab.GetComponent<UIEnableEffect>();
        foreach (var t in prefab.myTweenerList)
        {
            // GetType keeps the concrete tweener subtype, so CopyTo writes into a component of the
            // same kind.
            UGUITweener tw = gameObject.AddComponent(t.GetType()) as UGUITweener;
            t.CopyTo(tw);
            myEffect.myTweenerList.Add(tw);
        }
        // Puts the fresh tweeners at their start state so nothing shows in its end state before
        // the first play.
        myEffect.ResetToStart();

        var onEnable = myPrefab.GetComponent<EnableSound>();
        if (onEnable != null)
        {
            if (myEnableSound == null)
            {
                myEnableSound = gameObject.AddComponent<EnableSound>();
            }
            myEnableSound.myClip = onEnable.myClip;
            myEnableSound.myVolume = onEnable.myVolume;
            myEnableSound.myLoop = onEnable.myLoop;
        }
        else if(myEnableSound != null)
        {
            // Removes a leftover sound when the template no longer has one.
            Destroy(myEnableSound);
        }

        var popup = myPrefab.GetComponent<WindowPopupSound>();
        if (popup != null)
        {
            if (myPopupSound == null)
            {
                myPopupSound = gameObject.AddComponent<WindowPopupSound>();
            }
            myPopupSound.myClip = popup.myClip;
            myPopupSound.myVolume = popup.myVolume;
            myPopupSound.myLoop = popup.myLoop;
        }
        else if (myPopupSound != null)
        {
            Destroy(myPopupSound);
        }

        var onDisable = myPrefab.GetComponent<DisableSound>();
        if (onDisable != null)
        {
            if (myDisableSound == null)
            {
                myDisableSound = gameObject.AddComponent<DisableSound>();
            }
            myDisableSound.myClip = onDisable.myClip;
            // Only clip and volume are copied for the disable sound; unlike the other two, no loop
            // flag is set.
            myDisableSound.myVolume = onDisable.myVolume;
        }
        else if (myDisableSound != null)
        {
            Destroy(myDisableSound);
        }
    }

    /// <summary>
    /// Stop the tweening process, reverting to a disabled state without affecting the current value
    /// </summary>
    public void Stop()
    {
        if (myEffect != null)
            myEffect.Stop();
    }
}
