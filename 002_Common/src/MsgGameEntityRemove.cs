/*
 * Removes an entity by id from the active game's container at once, passing the message's UserData
 * along; with no active game it logs and returns.
 */
using System.Net.WebSockets;
using Common;
using GodNetClient;
using GodNetClient.NetCore;

public class MsgGameEntityRemove
{
    public static void OnMessage(NetMessage data)
    {
        GameEntityRemoveMsg msg = (GameEntityRemoveMsg)data.data;
        if (MeManager.MainGame == null)
        {
            LogUtils.Error("MsgMapEntityRemove while MainGame == null");
            return;
        }
        MeManager.MainGame.Container.RemoveEntityImmediate(msg.EntityId, msg.UserData);
    }
}
