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
        // Assumes a game is active; there is no null check here.
        MeManager.MainGame.HandleRoundMsg(msg);
    }
}
