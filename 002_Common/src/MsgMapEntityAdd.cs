/*
 * Adds a server-sent entity to the map whose container id the message names, binding its infos
 * first; messages for maps not held locally are ignored.
 */
using System.Net.WebSockets;
using Common;
using GodNetClient;
using GodNetClient.NetCore;

public class MsgMapEntityAdd
{
    public static void OnMessage(NetMessage data)
    {
        MapEntityAddMsg msg = (MapEntityAddMsg)data.data;
        MapComponent map = MeManager.Instance.GetMap(msg.ContainerId);
        if (map == null)
        {
            return;
        }
        msg.Entity.BindInfos();
        var action = msg.Entity.GetComponent<ActionComponent>();
        // An entity with an ActionComponent starts that action on the entity with id ApplyId
        // instead of joining the container.
        if (action != null)
        {
            map.Container.GetEntity(action.ApplyId).GetComponent<ActionAgentComponent>().StartAction(action);
        }
        else
        {
            map.Container.AddEntity(msg.Entity);
        }
    }
}
