/*
 * Replaces the main player's hang-up data with the copy carried by the message.
 */
using System.Net.WebSockets;
using Common;
using GodNetClient;
using GodNetClient.NetCore;

public class MsgHangUpDataUpdate
{
    public static void OnMessage(NetMessage data)
    {
        LogUtils.Info("MsgHangUpDataUpdate");
        var msg = data.data as PlayerHangUpDataUpdateMsg;
        MeManager.MainPlayer.HangUpData = msg.HangUpData;
    }
}
