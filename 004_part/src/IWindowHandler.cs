/// <summary>
/// 窗口上的组件实现这个接口，WindowManager在弹出和关闭窗口时调用
/// </summary>
public interface IWindowHandler
{
    //弹出，data是WindowManager.Popup的openData
    void OnOpen(object data);
    //关闭
    void OnClose();
}
