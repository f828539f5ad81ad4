/*
 * Sends a battle request for an entity on a map, with stageId sent as EntityId and stateIndex sent
 * as Index. Only the error code returns, through the optional callback.
 */
using System;
using Common;
using Newtonsoft.Json.Linq;

public class OperPlayerStageBattle
{
    public static void DoOperation(long mapId, int stageId, int stateIndex, Action<int> callback = null)
    {
        var req = new PlayerStageBattleRequest()
        {
            MapId = mapId,
            EntityId = stageId,
            Index = stateIndex
        };
        MyNetwork.Instance.PlayerRPC(PacketId_Player.StageBattle, req, (data, ec) =>
        {
            if (callback != null)
            {
                callback(ec);
            }
        });
    }
}
