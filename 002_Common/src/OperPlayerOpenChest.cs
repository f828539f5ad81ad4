/*
 * Opens a chest a given number of times, paying with costItemId. On EC_Success it removes the
 * items the server reports, and the callback always gets the code.
 */
using System;
using Common;
using Newtonsoft.Json.Linq;
public class OperPlayerOpenChest
{
    public static void DoOperation(int chestId, int openCount, int costItemId, Action<int> callback)
    {
        var req = new PlayerOpenChestRequest()
        {
            ChestId = chestId,
            OpenCount = openCount,
            CostItemId = costItemId
        };
        MyNetwork.Instance.PlayerRPC(PacketId_Player.OpenChest, req, (data, ec) =>
        {
            if (ec == ErrCode.EC_Success)
            {
                var rep = data as PlayerRemoveItemsResponse;
                MeManager.MainPlayer.RemoveItemByIndex(rep.Items, rep.SourceData);
            }
            callback?.Invoke(ec);
        });
    }
}
