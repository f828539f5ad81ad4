using System.Net.WebSockets;
using Common;
using GodNetClient;
using GodNetClient.NetCore;
using UnityEngine.UIElements;
using WebSocketSharp;

public class MsgPlayerKickout
{
    public static void OnMessage(NetMessage data)
    {
        LogUtils.Info("MsgPlayerKickout");
        // Kickout needs no payload.
        MeManager.Instance.Logout();
    }
}
