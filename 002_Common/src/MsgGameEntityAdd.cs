/*
 * Applies a server-sent entity to the active game after binding its infos, unless no game is
 * active, in which case the message is logged and dropped.
 */
using System.Net.WebSockets;
using Common;
using GodNetClient;
using GodNetClient.NetCore;

public class MsgGameEntityAdd
{
    public static void OnMessage(NetMessage data)
    {
        GameEntityAddMsg msg = (GameEntityAddMsg)data.data;
        if (MeManager.MainGame == null)
        {
            LogUtils.Error("MsgGameEntityAdd while MainGame == null");
            return;
        }
        msg.Entity.BindInfos();
        var action = msg.Entity.GetComponent<ActionComponent>();
        // An entity carrying an ActionComponent is not added; its action is started on the agent
        // of the entity with id ApplyId.
        if (action != null)
        {
            MeManager.MainGame.Container.GetEntity(action.ApplyId).GetComponent<ActionAgentComponent>().StartAction(action);
        }
        else
        {
            MeManager.MainGame.Container.AddEntity(msg.Entity);
        }
    }
}
