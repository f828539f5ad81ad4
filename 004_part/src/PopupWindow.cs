using UnityEngine;

/// <summary>
/// 弹出窗口。WindowManager按这里的设置排列窗口：全屏窗口隐藏它下面的窗口，遮罩类型决定用哪个遮罩。
/// </summary>
public class PopupWindow : MonoBehaviour
{
    //全屏窗口
    public bool myFullscreen;
    //遮罩类型
    public WinMaskType myMaskType;
    //可以同时打开多个，这种窗口不缓存，关闭时销毁
    public bool MultiInstance;

    public void Show()
    {
        // Handlers get OnOpen right after this, so the window must be active by then.
        gameObject.SetActive(true);
    }

    /// <summary>
    /// 点击遮罩：Normal遮罩关闭窗口，Block遮罩只挡住点击
    /// </summary>
    public void OnMaskClick()
    {
        if (myMaskType == WinMaskType.Normal)
        {
            WindowManager.Instance.Close(gameObject);
        }
    }
}
