/*
 * Sends a cure request for the given map id. Only the error code comes back, through the optional
 * callback.
 */
using System;
using Common;
using Newtonsoft.Json.Linq;
public class OperPlayerWorldCure
{
    public static void DoOperation(long mapId, Action<int> callback = null)
    {
        var req = new LongData()
        {
            Val = mapId
        };
        MyNetwork.Instance.PlayerRPC(PacketId_Player.WorldCure, req, (data, ec) =>
        {
            if (callback != null)
            {
                callback(ec);
            }
        });
    }
}
