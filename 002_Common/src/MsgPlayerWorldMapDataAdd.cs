/*
 * Adds the world-map data carried by the message to the main player.
 */
using System.Net.WebSockets;
using Common;
using GodNetClient;
using GodNetClient.NetCore;

public class MsgPlayerWorldMapDataAdd
{
    public static void OnMessage(NetMessage data)
    {
        LogUtils.Info("MsgPlayerWorldMapDataUpdate");
        var msg = data.data as PlayerWorldMapData;
        MeManager.MainPlayer.AddWorldMapData(msg);
    }

}
