/*
 * On a click, asks WindowManager to pop up the window named by myWindowName, passing null. Reset
 * fills myButton in the editor.
 */
using UnityEngine;
using UnityEngine.UI;

// 点击弹出窗口
public class PopupWindowBtn : MonoBehaviour
{
    /// <summary>
    /// 按钮对象，自动获取
    /// </summary>
    public Button myButton;

    /// <summary>
    /// 点击后弹出的窗口
    /// </summary>
    public string myWindowName;

    protected CSLeaker __leaker;

    void Reset()
    {
        myButton = GetComponent<Button>();
    }

    void Awake()
    {
        // With no button assigned, no listener is added, so nothing pops up.
        if (myButton != null)
        {
            myButton.onClick.AddListener(ButtonClickHandler);
        }

        __leaker = CSLeaker.Create(this);
    }

    void ButtonClickHandler()
    {
        WindowManager.Instance.Popup(myWindowName, null);
    }

    void PanelClickHandler(GameObject go)
    {
        WindowManager.Instance.Popup(myWindowName, null);
    }
}
