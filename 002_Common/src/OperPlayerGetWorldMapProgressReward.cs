/*
 * Claims the progress reward for a world map index at a given progress value. On success that pair
 * is marked as got locally and an event fires with both values; the callback gets every code.
 */
using System;
using Common;
using Newtonsoft.Json.Linq;
public class OperPlayerGetWorldMapProgressReward
{
    public static void DoOperation(int index, int progress, Action<int> callback)
    {
        var req = new PlayerGetWorldMapProgressRewardRequest()
        {
            MapIndex = index,
            Progress = progress
        };
        MyNetwork.Instance.PlayerRPC(PacketId_Player.GetWorldMapProgressReward, req, (data, ec) =>
        {
            if (ec == ErrCode.EC_Success)
            {
                MeManager.MainPlayer.SetMapWorldProgressRewardGot(index, progress);
                MyEventManager.FireOnGetWorldMapProgressReward(index, progress);
            }
            callback?.Invoke(ec);
        });
    }
}
