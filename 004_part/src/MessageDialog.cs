/*
 * Shows a message in one of two windows opened through WindowManager: the normal dialog with an OK
 * button, or the block dialog without one, which stays until CloseBlock. Both static Popup paths
 * fetch the MessageDialog component from the opened window and call Init. The error-code overload
 * first turns the code into text through LanguageManager.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 消息框，用在两个窗口上：MessageDialog显示消息和确定按钮；MessageDialogBlock显示消息并挡住操作，
/// 直到CloseBlock，它没有按钮。
/// </summary>
public class MessageDialog : MonoBehaviour
{
    public Text myText;
    //确定按钮，MessageDialogBlock上为空
    public Button myOkBtn;

    private Action myOnOk;

    private void Awake()
    {
        // The null check lets the same component serve the block window, which has no OK button.
        if (myOkBtn != null)
        {
            myOkBtn.onClick.AddListener(HandleOkClick);
        }
    }

    //显示错误码对应的语言文本
    public static void Popup(int errCode)
    {
        Popup(LanguageManager.Instance.GetErrText(errCode));
    }

    public static void Popup(string msg, Action onOk = null)
    {
        var dialog = WindowManager.Instance.Popup(WindowName.MESSAGE_DIALOG).GetComponent<MessageDialog>();
        dialog.Init(msg, onOk);
    }

    //显示挡住操作的消息，用CloseBlock关闭
    public static void PopupBlock(string msg)
    {
        var dialog = WindowManager.Instance.Popup(WindowName.MESSAGE_DIALOG_BLOCK).GetComponent<MessageDialog>();
        dialog.Init(msg, null);
    }

    public static void CloseBlock()
    {
        WindowManager.Instance.Close(WindowName.MESSAGE_DIALOG_BLOCK);
    }

    public void Init(string msg, Action onOk)
    {
        myText.text = msg;
        myOnOk = onOk;
    }

    private void HandleOkClick()
    {
        // The window closes before the callback runs, so the callback may open another dialog.
        var onOk = myOnOk;
        // Cleared before the window closes, so a repeated click cannot run the callback twice.
        myOnOk = null;
        WindowManager.Instance.Close(gameObject);
        if (onOk != null)
        {
            onOk();
        }
    }
}
