/*
 * Removes items from the main player by the index list in the message, forwarding its SourceData
 * along.
 */
using System.Net.WebSockets;
using Common;
using GodNetClient;
using GodNetClient.NetCore;

public class MsgPlayerRemoveItem
{
    public static void OnMessage(NetMessage data)
    {
        LogUtils.Info("MsgPlayerRemoveItem");
        PlayerRemoveItemsMsg msg = data.data as PlayerRemoveItemsMsg;
        MeManager.MainPlayer.RemoveItemByIndex(msg.Items,msg.SourceData);

    }
}
