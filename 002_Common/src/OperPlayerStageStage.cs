/*
 * Sends a stage request for an entity on a map, with stageId sent as EntityId and stateIndex sent
 * as Index. Only the error code returns, through the optional callback.
 */
using System;
using Common;
using Newtonsoft.Json.Linq;
public class OperPlayerStageStage
{
    public static void DoOperation(long mapId, int stageId, int stateIndex, Action<int> callback = null)
    {
        var req = new PlayerStageStageRequest()
        {
            MapId = mapId,
            EntityId = stageId,
            Index = stateIndex
        };
        MyNetwork.Instance.PlayerRPC(PacketId_Player.StageStage, req, (data, ec) =>
        {
            if (callback != null)
            {
                callback(ec);
            }
        });
    }
}
