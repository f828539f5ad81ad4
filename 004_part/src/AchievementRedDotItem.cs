/*
 * Shows a red dot when any configured achievement is Completed, meaning finished but not yet
 * claimed. It refreshes on global task updates and on the main player's reward-record event. The
 * player event is subscribed when the player update arrives and removed in OnDestroy if a player
 * still exists.
 */
using Common;
using Config;
using UnityEngine;
using UnityEngine.UI;

public class AchievementRedDotItem : RedDotItemBase
{
    private void Awake()
    {
        MyEventManager.OnTaskUpdate += MyEventManager_OnTaskUpdate;
    }
    protected override void HandlePlayerUpdate()
    {
        base.HandlePlayerUpdate();
        MeManager.MainPlayer.OnRecordAchievementReward += MainPlayer_OnRecordAchievementReward;
    }
    protected override void OnDestroy()
    {
        base.OnDestroy();

        if (MeManager.MainPlayer != null)
        {
            MeManager.MainPlayer.OnRecordAchievementReward -= MainPlayer_OnRecordAchievementReward;
        }
        MyEventManager.OnTaskUpdate -= MyEventManager_OnTaskUpdate;
    }

    private void MyEventManager_OnTaskUpdate()
    {
        Refresh();
    }

    private void MainPlayer_OnRecordAchievementReward(int obj)
    {
        Refresh();
    }

    /// <summary>
    /// Returns on the first Completed achievement it finds. An empty config, or one with none
    /// Completed, yields false.
    /// </summary>
    public override bool ShowRedDot()
    {
        var allAchievementInfos = ConfigManager.Instance.GetParser<AchievementInfoParser>().GetAll();
        foreach (var achievementInfo in allAchievementInfos)
        {
            if (achievementInfo.GetState(MeManager.MainPlayer) == AchievementState.Completed)
            {
                return true;
            }
        }
        return false;
    }
}
