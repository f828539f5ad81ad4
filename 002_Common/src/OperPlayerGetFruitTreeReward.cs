/*
 * Collects the fruit tree reward with no payload. Local state changes only on EC_Success, and the
 * callback gets every code.
 */
using System;
using Common;
using Newtonsoft.Json.Linq;
public class OperPlayerGetFruitTreeReward
{
    public static void DoOperation(Action<int> callback)
    {
        MyNetwork.Instance.PlayerRPC(PacketId_Player.GetFruitTreeReward, null, (data, ec) =>
        {
            if (ec == ErrCode.EC_Success)
            {
                var rep = data as PlayerRemoveItemsResponse;
                MeManager.MainPlayer.RemoveItemByIndex(rep.Items, rep.SourceData);
                // The count is kept on the client and rises by one per successful collection,
                // after the spent items are removed.
                MeManager.MainPlayer.GetFruitTreeRewardCount++;
                MyEventManager.FireOnGetFruitTreeReward();
            }
            callback?.Invoke(ec);
        });
    }
}
