/*
 * Builds the client game from a start message by attaching each listed entity to the sent
 * container and indexing it by id, then binding infos, starting the container and making its root
 * GameComponent the current game.
 */
using System.Net.WebSockets;
using Common;
using GodNetClient;
using GodNetClient.NetCore;

public class MsgGameStart
{
    public static void OnMessage(NetMessage data)
    {
        LogUtils.Info("MsgGameStart");
        GameStartMsg msg = (GameStartMsg)data.data;

        foreach(var entity in msg.EntityList)
        {
            entity.Container = msg.Container;
            // Dictionary.Add throws on a repeated id, so the list must hold unique entity ids.
            msg.Container.EntityDict.Add(entity.Id, entity);
        }
        msg.Container.BindInfos();
        msg.Container.Start();
        MeManager.Instance.GameFaction = msg.Faction;
        MeManager.Instance.Game = msg.Container.RootEntity.GetComponent<GameComponent>();
    }
}
