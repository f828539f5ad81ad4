/*
 * Claims a fixed reward by id. On success it records the claim time locally and fires the event;
 * the code always goes to the callback.
 */
using System;
using Common;
using Newtonsoft.Json.Linq;
public class OperPlayerGetFixedReward
{
    public static void DoOperation(int id, Action<int> callback)
    {
        var req = new IntData()
        {
            Val = id
        };
        MyNetwork.Instance.PlayerRPC(PacketId_Player.GetFixedReward, req, (data, ec) =>
        {
            if (ec == ErrCode.EC_Success)
            {
                MeManager.MainPlayer.AddFixedRewardTime(id);
                MyEventManager.FireOnGetFixedReward(id);
            }
            callback?.Invoke(ec);
        });
    }
}
