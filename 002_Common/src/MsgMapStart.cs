/*
 * Builds a map from a start message by attaching each listed entity to the sent container and
 * indexing it by id, then binding infos, starting the container and registering its root
 * MapComponent.
 */
using System.Net.WebSockets;
using Common;
using GodNetClient;
using GodNetClient.NetCore;

public class MsgMapStart
{
    public static void OnMessage(NetMessage data)
    {
        LogUtils.Info("MsgMapStart");
        var msg = (MapStartMsg)data.data;
        foreach(var entity in msg.EntityList)
        {
            entity.Container = msg.Container;
            // Dictionary.Add throws on a repeated id, so entity ids in the list must be unique.
            msg.Container.EntityDict.Add(entity.Id, entity);
        }
        msg.Container.BindInfos();
        msg.Container.Start();
        MapComponent map = msg.Container.RootEntity.GetComponent<MapComponent>();
        MeManager.Instance.SetMap(map);
    }
}
