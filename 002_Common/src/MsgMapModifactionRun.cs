/*
 * Runs the modification carried by the message on the container of the map it names; for maps not
 * held locally it does nothing.
 */
using System.Net.WebSockets;
using Common;
using GodNetClient;
using GodNetClient.NetCore;

public class MsgMapModifactionRun
{
    public static void OnMessage(NetMessage data)
    {
        var msg = (MapModifactionMsg)data.data;
        MapComponent map = MeManager.Instance.GetMap(msg.ContainerId);
        if (map == null)
        {
            return;
        }
        map.Container.RunModifaction(msg.Modifaction);
    }
}
