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
        // Assumes a game is active; there is no null check here.
        MeManager.MainGame.HandlePackMsg(msg);
    }
}
