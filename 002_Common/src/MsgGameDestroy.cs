/*
 * Handles a game-destroy message by flagging the current game as destroyed, but only when the
 * message carries the id of the active game's container.
 */
using System.Net.WebSockets;
using Common;
using GodNetClient;
using GodNetClient.NetCore;

public class MsgGameDestroy
{
    public static void OnMessage(NetMessage data)
    {
        LogUtils.Info("MsgGameDestroy");
        var msg = (LongData)data.data;
        if (MeManager.MainGame == null || MeManager.MainGame.Container == null || msg.Val != MeManager.MainGame.Container.Id)
        {
            return;
        }
        MeManager.Instance.Game.GameDestroyed = true;
    }
}
