/*
 * A kick-out message logs the local player out through MeManager.
 */
using System.Net.WebSockets;
using Common;
using GodNetClient;
using GodNetClient.NetCore;

public class MsgPlayerKickout
{
    public static void OnMessage(NetMessage data)
    {
        LogUtils.Info("MsgPlayerKickout");
        MeManager.Instance.Logout();
    }
}
