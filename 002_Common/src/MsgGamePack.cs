using System.Net.WebSockets;
using Common;
using GodNetClient;
using GodNetClient.NetCore;

public class MsgGamePack
{
    public static void OnMessage(NetMessage data)
    {
        LogUtils.Info("MsgGamePack");
        GamePackMsg msg = (GamePackMsg)data.data;
        // Ignored when no game is active, as MsgGameDestroy does.
        MeManager.MainGame?.HandlePackMsg(msg);
    }
}
