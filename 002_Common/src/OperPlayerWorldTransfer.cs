/*
 * Transfers the player to an entry id on a map. Any non-success code is logged as a number, and
 * the code then goes to the optional callback.
 */
using System;
using Common;
using Newtonsoft.Json.Linq;

public class OperPlayerWorldTransfer
{
    public static void DoOperation(long mapId, int entryId, Action<int> callback = null)
    {
        var req = new PlayerWorldTransferRequest()
        {
            MapId = mapId,
            EntryId = entryId
        };
        MyNetwork.Instance.PlayerRPC(PacketId_Player.WorldTransfer, req, (data, ec) =>
        {
            if (ec != ErrCode.EC_Success)
            {
                LogUtils.Error(string.Format("OperPlayerWorldTransfer err:{0}", ec));
            }

            if (callback != null)
            {
                callback(ec);
            }
        });
    }
}
