/*
 * Merges the given amount of an item id. On EC_Success it removes the items the server reports.
 */
using System;
using Common;
using Newtonsoft.Json.Linq;
public class OperPlayerItemMerge
{
    public static void DoOperation(int itemId, int amount, Action callback = null)
    {
        var req = new PlayerItemMergeRequest()
        {
            ItemId = itemId,
            Amount = amount
        };
        MyNetwork.Instance.PlayerRPC(PacketId_Player.ItemMerge, req, (data, ec) =>
        {
            if (ec == ErrCode.EC_Success)
            {
                var rep = data as PlayerRemoveItemsResponse;
                MeManager.MainPlayer.RemoveItemByIndex(rep.Items, rep.SourceData);
            }
            // The optional callback runs whatever the code, but it cannot tell success from
            // failure.
            if (callback != null)
            {
                callback();
            }
        });
    }
}
