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
    // Request only carries the count; the reply arrives as PlayerMopUpStageResponse.
    MyNetwork.Instance.PlayerRPC(2907 /*0x0B5B*/, (object) new PlayerDebugStageMopupRequest()
    {
      Count = count
    }, (NetCallBack) ((data, ec) =>
    {
      PlayerMopUpStageResponse mopUpStageResponse = data as PlayerMopUpStageResponse;
      if (mopUpStageResponse != null)
      {
        // Server counts are increments, so each is added to the current local count rather than
        // replacing it.
        foreach (KeyValuePair<int, int> stageCount in mopUpStageResponse.StageCountDict)
          MeManager.MainPlayer.SetStageCount(stageCount.Key, MeManager.MainPlayer.GetStageCount(stageCount.Key) + stageCount.Value);
        MeManager.MainPlayer.RemoveItemByIndex(mopUpStageResponse.RemoveItemRep.Items, mopUpStageResponse.RemoveItemRep.SourceData);
        foreach (PlayerAwardMsg award in mopUpStageResponse.AwardList)
          MeManager.MainPlayer.Award(award.DataList, award.SourceData);
      }
      Callback callback2 = callback;
      if (callback2 == null)
        return;
      // Callback runs even when the response is missing or of another type, then with a null award
      // list; callers must check errCode and null.
      callback2(ec, mopUpStageResponse == null ? (List<PlayerAwardMsg>) null : mopUpStageResponse.AwardList);
    }));
  }
}
