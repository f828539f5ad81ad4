/*
 * Stores the game result on MeManager for later reading, but only while a game is active;
 * otherwise it logs and drops it.
 */
using Common;
using GodNetClient;
using GodNetClient.NetCore;

public class MsgPlayerGameResult
{
    public static void OnMessage(NetMessage data)
    {
        LogUtils.Info("MsgGameResult");
        GameResultMsg msg = data.data as GameResultMsg;

        if (MeManager.MainGame == null)
        {
            LogUtils.Error("MsgGameEntityAdd while MainGame == null");
            return;
        }
        MeManager.Instance.GameResult = msg;
    }
}
