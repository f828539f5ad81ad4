/*
 * Adds a random home reward item with its count to the given slot of the main player, then fires
 * an event naming that slot.
 */
using System;
using System.Net.WebSockets;
using Common;
using GodNetClient;
using GodNetClient.NetCore;

public class MsgPlayerHomeRandomReward
{
    public static void OnMessage(NetMessage data)
    {
        LogUtils.Info("MsgPlayerHomeRandomReward");
        var msg = data.data as PlayerHomeRandomRewardMsg;
        MeManager.MainPlayer.AddHomeRandomReward(msg.Slot, msg.ItemId, msg.Count);
        MyEventManager.FireOnHomeRandomReward(msg.Slot);
    }
}
