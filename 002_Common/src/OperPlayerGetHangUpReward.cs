/*
 * Requests the hang-up reward and passes the code and reply to the callback. The reply is null if
 * the payload is another type, and no local state is changed.
 */
using System;
using Common;
using Newtonsoft.Json.Linq;
public class OperPlayerGetHangUpReward
{
    public static void DoOperation(Action<int, PlayerAwardMsg> callback)
    {
        MyNetwork.Instance.PlayerRPC(PacketId_Player.GetHangUpReward, null, (data, ec) =>
        {
            var rep = data as PlayerAwardMsg;
            callback?.Invoke(ec, rep);
        });
    }
}
