// 公告广播模块，全局的消息广播
public class BroadcastManager
{
    public static BroadcastManager Instance = new BroadcastManager();
    public event System.Action<string> OnSystemMsg;
    public void SystemMsg(string msg)
    {
        // With no subscribers the message is dropped; nothing is kept for listeners added later.
        OnSystemMsg?.Invoke(msg);
    }
}
