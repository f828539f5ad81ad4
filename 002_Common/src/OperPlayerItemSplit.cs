/*
 * Splits items given as a map from item index to amount. On success it removes exactly those
 * amounts locally and fires the split event.
 */
using System;
using System.Collections.Generic;
using Common;
using Newtonsoft.Json.Linq;
public class OperPlayerItemSplit
{
    public static void DoOperation(Dictionary<int, int> itemIndexDict, Action<int> callback = null)
    {
        var req = new PlayerItemSplitRequest()
        {
            ItemIndexDict = itemIndexDict
        };
        MyNetwork.Instance.PlayerRPC(PacketId_Player.ItemSplit, req, (data, ec) =>
        {
            if (ec == ErrCode.EC_Success)
            {
                // Removal here does not read the reply. The client builds its own source tagged
                // ItemSplit and reuses the dictionary it sent, so the caller must not change it
                // before the response arrives.
                var sourceData = new AwardSourceData()
                {
                    SourceOperate = SourceOperate.ItemSplit
                };
                MeManager.MainPlayer.RemoveItemByIndex(itemIndexDict, sourceData);

                MyEventManager.FireOnItemSplit();
            }
            if (callback != null)
            {
                callback(ec);
            }
        });
    }
}
