/*
 * Claims the home random reward in the given slot. The slot is cleared locally only on EC_Success,
 * and the callback gets every code.
 */
using System;
using Common;
using Newtonsoft.Json.Linq;
public class OperPlayerGetHomeRandomReward
{
    public static void DoOperation(int slot, Action<int> callback)
    {
        var req = new IntData()
        {
            Val = slot
        };
        MyNetwork.Instance.PlayerRPC(PacketId_Player.GetHomeRandomReward, req, (data, ec) =>
        {
            if (ec == ErrCode.EC_Success)
            {
                MeManager.MainPlayer.RemoveHomeRandomReward(slot);
            }
            callback?.Invoke(ec);
        });
    }
}
