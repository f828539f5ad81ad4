/*
 * Ends the main player's travel when the server says so; the message body is not read.
 */
using System.Net.WebSockets;
using Common;
using GodNetClient;
using GodNetClient.NetCore;

public class MsgPlayerEndTravel
{
    public static void OnMessage(NetMessage data)
    {
        LogUtils.Info("MsgPlayerEndTravel");
        MeManager.MainPlayer.EndTravel();
    }
}
