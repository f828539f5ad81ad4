/*
 * Drives a yes/no dialog window. Popup opens the window through WindowManager and calls Init,
 * which sets the message, stores both callbacks, shows or hides the cancel button and restores the
 * default confirm label. Both buttons lead into Close, which clears both callbacks and closes the
 * window before it runs the chosen callback.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 确认框：确定和取消按钮，点击后关闭窗口并调用对应的回调
/// </summary>
public class ConfirmDialog : MonoBehaviour
{
    public Text myText;
    public Button myConfirmBtn;
    public Text myConfirmText;
    public Button myCancelBtn;

    private Action myOnConfirm;
    private Action myOnCancel;
    //视图里的确定按钮文字，SetConfirmText只对这一次弹出有效
    private string myDefConfirmText;

    private void Awake()
    {
        // Read in Awake, before any SetConfirmText call, so the label built into the view is kept
        // as the default that every Init restores.
        myDefConfirmText = myConfirmText.text;
        myConfirmBtn.onClick.AddListener(HandleConfirmClick);
        myCancelBtn.onClick.AddListener(HandleCancelClick);
    }

    /// <summary>
    /// showCancel为false时只有确定按钮
    /// </summary>
    public static ConfirmDialog Popup(string msg, Action onConfirm, Action onCancel, bool showCancel)
    {
        var dialog = WindowManager.Instance.Popup(WindowName.CONFIRM_DIALOG).GetComponent<ConfirmDialog>();
        dialog.Init(msg, onConfirm, onCancel, showCancel);
        return dialog;
    }

    public void Init(string msg, Action onConfirm, Action onCancel, bool showCancel)
    {
        myText.text = msg;
        myOnConfirm = onConfirm;
        myOnCancel = onCancel;
        myCancelBtn.gameObject.SetActive(showCancel);
        myConfirmText.text = myDefConfirmText;
    }

    public void SetConfirmText(string text)
    {
        myConfirmText.text = text;
    }

    private void HandleConfirmClick()
    {
        Close(myOnConfirm);
    }

    private void HandleCancelClick()
    {
        Close(myOnCancel);
    }

    private void Close(Action callback)
    {
        // Both callbacks are cleared first, so a second click before the window goes away finds
        // null and runs nothing. The callback runs last, after the window is closed.
        myOnConfirm = null;
        myOnCancel = null;
        WindowManager.Instance.Close(gameObject);
        if (callback != null)
        {
            callback();
        }
    }
}
