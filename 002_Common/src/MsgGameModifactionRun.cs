/*
 * Runs a server-sent modification on the active game's container; when no game is active it logs
 * an error and ignores the message.
 */
using System.Net.WebSockets;
using Common;
using GodNetClient;
using GodNetClient.NetCore;

public class MsgGameModifactionRun
{
    public static void OnMessage(NetMessage data)
    {
        if (MeManager.MainGame == null)
        {
            LogUtils.Error("MsgGameModifactionRun while MainGame == null");
            return;
        }
        var msg = (EcModifaction)data.data;
        MeManager.MainGame.Container.RunModifaction(msg);
    }
}
