/*
 * Sets up the local player on connect: server time is synced only when the message carries a
 * positive time, then the handle and player are stored and the player's client init runs.
 */
using System;
using Common;
using GodNetClient;
using GodNetClient.NetCore;

public class MsgPlayerConnect
{
    public static void OnMessage(NetMessage data)
    {
        LogUtils.Info("MsgPlayerConnect");
        try
        {
            var msg = (PlayerConnectMsg)data.data;
            if (msg.Time > 0)
            {
                TimeManager.Instance.HandleServerTime(msg.Time, false);
            }
            else
            {
                LogUtils.Error("MsgPlayerConnect server time is 0");
            }
            MeManager.Instance.PlayerHandle = msg.Handle;
            MeManager.Instance.Player = msg.Player;
            MeManager.Instance.Player.ClientInit();
        }
        catch (Exception e)
        {
            LogUtils.Error(e);
        }
    }
}
