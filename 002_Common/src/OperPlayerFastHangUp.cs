/*
 * Performs a fast hang-up with no payload. On success it removes the items in the reply and moves
 * the fruit tree's and the home random reward's last-update times back. It then increments the
 * fast hang-up counters, stamps the current time and fires the event.
 */
using System;
using Common;
using Newtonsoft.Json.Linq;
public class OperPlayerFastHangUp
{
    public static void DoOperation(Action<int> callback)
    {
        MyNetwork.Instance.PlayerRPC(PacketId_Player.FastHangUp, null, (data, ec) =>
        {
            if (ec == ErrCode.EC_Success)
            {
                Player player = MeManager.MainPlayer;
                // A null payload means there are no items to remove. The timer and counter updates
                // below still happen.
                if (data != null)
                {
                    var rep = data as PlayerRemoveItemsResponse;
                    player.RemoveItemByIndex(rep.Items, rep.SourceData);
                }

                var fruitData = MeManager.MainPlayer.GetItemById(Const.FruitId).GetParam<ItemParamAutoIncrease>();

                // Shifting a timestamp into the past makes more time count as elapsed. The first
                // fast hang-up ever uses its own amounts, and later ones use FastHangUpSeconds for
                // both; for example, T with 3600 seconds becomes T-3600.
                if (player.FastHangUpData.FastHangUpCount == 0)
                {
                    fruitData.LastUpdateTime = TimeManager.AddSeconds(fruitData.LastUpdateTime, -Formula.FirstFastHangUpFruitTreeSeconds);
                    player.LastHomeRandomRewardRefreshTime = TimeManager.AddSeconds(player.LastHomeRandomRewardRefreshTime, -Formula.FirstFastHangUpHomeRandomRewardSeconds);
                }
                else
                {
                    fruitData.LastUpdateTime = TimeManager.AddSeconds(fruitData.LastUpdateTime, -Formula.FastHangUpSeconds);
                    player.LastHomeRandomRewardRefreshTime = TimeManager.AddSeconds(player.LastHomeRandomRewardRefreshTime, -Formula.FastHangUpSeconds);
                }

                // The counters are raised only after the branch, so the first call sees
                // FastHangUpCount of 0. Moving these lines above the branch would skip the
                // first-time amounts.
                player.FastHangUpData.TodayFastHangUpCount++;
                player.FastHangUpData.FastHangUpCount++;
                player.FastHangUpData.LastFastHangUpTime = TimeManager.Instance.GetTime();

                MyEventManager.FireOnFastHangUp();
            }

            callback?.Invoke(ec);
        });
    }
}
