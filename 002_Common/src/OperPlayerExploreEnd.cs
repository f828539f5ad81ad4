/*
 * Ends exploration of the given map id. It logs any non-success code as localized error text and
 * passes the code to the optional callback.
 */
using System;
using Common;
using Newtonsoft.Json.Linq;
public class OperPlayerExploreEnd
{
    public static void DoOperation(long mapId, Action<int> callback = null)
    {
        MyNetwork.Instance.PlayerRPC(PacketId_Player.ExploreEnd, new LongData() { Val = mapId }, (data, ec) =>
        {
            if (ec != ErrCode.EC_Success)
            {
                LogUtils.Error("OperPlayerExploreEnd error:" + LanguageManager.Instance.GetErrText(ec));
            }
            if (callback != null)
            {
                callback(ec);
            }
        });
    }
}
