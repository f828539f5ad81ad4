/*
 * Clickable backdrop behind a window; WindowManager's LateUpdate assigns the covered window, and
 * clicks are forwarded to its OnMaskClick.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class WindowMask : MonoBehaviour
{
    public WinMaskType myMaskType;

    public Button myBtn;

    [NonSerialized]
    public PopupWindow myAttachWindow;

    void Start()
    {
        myBtn.onClick.AddListener(MaskClickHandler);
    }

    void MaskClickHandler()
    {
        if(myAttachWindow != null)
        {
            myAttachWindow.OnMaskClick();
        }
    }
}
