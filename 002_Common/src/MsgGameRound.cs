using System.Net.WebSockets;
using Common;
using GodNetClient;
using GodNetClient.NetCore;

public class MsgGameRound
{
    public static void OnMessage(NetMessage data)
    {
        LogUtils.Info("MsgGameRound");
        GameRoundMsg msg = (GameRoundMsg)data.data;
        // Ignored when no game is active, as MsgGameDestroy does.
        MeManager.MainGame?.HandleRoundMsg(msg);
    }
}
