/*
 * Logs the award message and passes it unchanged to AwardManager.
 */
using System.Net.WebSockets;
using Common;
using GodNetClient;
using GodNetClient.NetCore;

public class MsgPlayerAward
{
    public static void OnMessage(NetMessage data)
    {
        LogUtils.Info("MsgPlayerAward");
        PlayerAwardMsg msg = data.data as PlayerAwardMsg;
        AwardManager.Instance.Award(msg);
    }
}
