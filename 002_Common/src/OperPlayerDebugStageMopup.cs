/*
 * Sends a debug mop-up request for a count, then applies the reply to the main player by adding
 * stage counts, removing items and granting awards, and passes the error code and award list to an
 * optional callback.
 */
using System.Collections.Generic;
using Common;
using GodNetClient.NetCore;

public class OperPlayerDebugStageMopup
{
  public delegate void Callback(
    int errCode,
    List<PlayerAwardMsg> awardList);

  public static void DoOperation(int count, OperPlayerDebugStageMopup.Callback callback = null)
  {
    MyNetwork.Instance.PlayerRPC(ReqType.PLAYER_DEBUG_STAGE_MOPUP, new PlayerDebugStageMopupRequest()
    {
      Count = count
    }, (data, ec) =>
    {
      PlayerMopUpStageResponse mopUpStageResponse = data as PlayerMopUpStageResponse;
      if (mopUpStageResponse != null)
      {
        // Adds to each stage's count rather than replacing it, so stage 5 at 3 with a value of 2
        // becomes 5.
        foreach (KeyValuePair<int, int> stageCount in mopUpStageResponse.StageCountDict)
          MeManager.MainPlayer.SetStageCount(stageCount.Key, MeManager.MainPlayer.GetStageCount(stageCount.Key) + stageCount.Value);
        MeManager.MainPlayer.RemoveItemByIndex(mopUpStageResponse.RemoveItemRep.Items, mopUpStageResponse.RemoveItemRep.SourceData);
        foreach (PlayerAwardMsg award in mopUpStageResponse.AwardList)
          MeManager.MainPlayer.Award(award.DataList, award.SourceData);
      }
      if (callback == null)
        return;
      // Also runs when the reply is missing or of another type, and then passes a null award list.
      callback(ec, mopUpStageResponse == null ? null : mopUpStageResponse.AwardList);
    });
  }
}
