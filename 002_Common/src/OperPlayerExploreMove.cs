/*
 * Sends a path of Pos2d points for movement on the given map. Only the error code is passed back
 * to the optional callback; no local position state is changed here.
 */
using System;
using System.Collections.Generic;
using Common;
using Newtonsoft.Json.Linq;
public class OperPlayerExploreMove
{
    public static void DoOperation(long mapId, List<Pos2d> path, Action<int> callback = null)
    {
        var req = new PlayerMapMoveRequest()
        {
            MapId = mapId,
            Path = path
        };
        MyNetwork.Instance.PlayerRPC(PacketId_Player.ExploreMove, req, (data, ec) =>
        {
            if (callback != null)
            {
                callback(ec);
            }
        });
    }
}
