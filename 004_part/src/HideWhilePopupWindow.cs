/*
 * Hides its GameObject while a watched window is popped up and shows it again otherwise, checking
 * once at Start and then on every window change event.
 */
using UnityEngine;

/// <summary>
/// 窗口弹出时隐藏
/// </summary>
public class HideWhilePopupWindow : MonoBehaviour
{
    // 如果为空，则任意窗口弹出都隐藏自身
    [Tooltip("如果为空，则任意窗口弹出都隐藏自身")]
    public string[] myWindowNames;

    // Start is called before the first frame update
    void Start()
    {
        WindowManager.Instance.OnWindowChanged += Instance_OnWindowChanged;
        Instance_OnWindowChanged();
    }

    private void OnDestroy()
    {
        if (WindowManager.Instance != null)
            WindowManager.Instance.OnWindowChanged -= Instance_OnWindowChanged;
    }

    private void Instance_OnWindowChanged()
    {
        // True means "hide". With an empty or null name list, any popup counts; otherwise only the
        // listed windows count.
        bool time = false;
        if (myWindowNames == null || myWindowNames.Length == 0)
        {
            time = WindowManager.Instance.HasWindowPopup();
        }
        else
        {
            foreach (var windowName in myWindowNames)
                if (WindowManager.Instance.IsWindowPopup(windowName))
                    time = true;
        }

        // SetActive runs only when the object must flip, e.g. hide true while activeSelf is true.
        if (time == gameObject.activeSelf)
            gameObject.SetActive(!time);
    }
}
