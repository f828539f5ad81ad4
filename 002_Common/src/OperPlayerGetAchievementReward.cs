/*
 * Claims the reward of an achievement by id. The local record is made only on EC_Success, while
 * the parameterless callback runs in every case.
 */
using System;
using Common;
using Newtonsoft.Json.Linq;
public class OperPlayerGetAchievementReward
{
    public static void DoOperation(int achievementId, Action callback)
    {
        var req = new IntData()
        {
            Val = achievementId
        };
        MyNetwork.Instance.PlayerRPC(PacketId_Player.GetAchievementReward, req, (data, ec) =>
        {
            if (ec == ErrCode.EC_Success)
            {
                MeManager.MainPlayer.RecordAchievementReward(achievementId);
            }
            callback?.Invoke();
        });
    }
}
