/*
 * Sweeps a stage a given number of times. When the reply is a mop-up response, it adds to the
 * per-stage clear counts, removes the spent items and applies each award.
 */
using System.Collections.Generic;
using Common;
using Newtonsoft.Json.Linq;
public class OperPlayerMopUpStage
{
    public static void DoOperation(int stageId, int count, Callback callback = null)
    {
        LogUtils.Info(string.Format("OperPlayerMopUpStage:{0} count:{1}", stageId, count));
        var req = new PlayerMopUpStageRequest();
        req.StageId = stageId;
        req.Count = count;

        MyNetwork.Instance.PlayerRPC(PacketId_Player.MopUpStage, req, (data, ec) =>
        {
            LogUtils.Info(string.Format("OperPlayerStartStage response, {0}", ec));
            var playerMopUpStageRep = data as PlayerMopUpStageResponse;

            // This depends only on the payload type, not on ec. The callback below still runs when
            // the reply is missing.
            if (playerMopUpStageRep != null)
            {
                foreach (var e in playerMopUpStageRep.StageCountDict)
                {
                    // Counts are added, not replaced. For example, a stored count of 2 and a reply
                    // value of 3 become 5.
                    MeManager.MainPlayer.SetStageCount(e.Key, MeManager.MainPlayer.GetStageCount(e.Key) + e.Value);
                }
                MeManager.MainPlayer.RemoveItemByIndex(playerMopUpStageRep.RemoveItemRep.Items, playerMopUpStageRep.RemoveItemRep.SourceData);
                foreach (var awardMsg in playerMopUpStageRep.AwardList)
                {
                    MeManager.MainPlayer.Award(awardMsg.DataList, awardMsg.SourceData);
                }
            }
            if (callback != null)
            {
                // The award list is null when the reply was not a mop-up response, so callbacks
                // must handle null.
                callback(ec, playerMopUpStageRep?.AwardList);
            }
        });
    }

    public delegate void Callback(int errCode, List<PlayerAwardMsg> awardList);
}
