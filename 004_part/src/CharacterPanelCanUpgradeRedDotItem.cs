/*
 * Drives a red dot that shows whether the main player can move to the next jingjie. Player-change
 * handling subscribes to level, jingjie and item-count events, and each of them calls Refresh,
 * which evaluates ShowRedDot. OnDestroy unsubscribes only when a main player still exists.
 */
using Common;
using Config;
using UnityEngine;

public class CharacterPanelCanUpgradeRedDotItem : RedDotItemBase
{
    public GameObject myItemNotEnoughRedDotObj;

    protected override void HandlePlayerUpdate()
    {
        base.HandlePlayerUpdate();
        MeManager.MainPlayer.OnLevelUpdate += MainPlayer_OnLevelUpdate;
        MeManager.MainPlayer.OnJingjieUpdate += MainPlayer_OnJingjieUpdate;
        MeManager.MainPlayer.OnItemCountUpdate += MainPlayer_OnItemCountUpdate;
    }

    private void MainPlayer_OnItemCountUpdate(int index, int id, int preCount, int count, AwardSourceData sourceData)
    {
        Refresh();
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        if (MeManager.MainPlayer != null)
        {
            MeManager.MainPlayer.OnLevelUpdate -= MainPlayer_OnLevelUpdate;
            MeManager.MainPlayer.OnJingjieUpdate -= MainPlayer_OnJingjieUpdate;
            MeManager.MainPlayer.OnItemCountUpdate -= MainPlayer_OnItemCountUpdate;
        }
    }

    private void MainPlayer_OnLevelUpdate(int obj)
    {
        Refresh();
    }

    private void MainPlayer_OnJingjieUpdate(Jingjie obj)
    {
        Refresh();
    }

    /// <summary>
    /// Checks three things in order: the level must reach the current jingjie's LevelLimit, the
    /// jingjie must not be Daozhu, and the player must hold the next jingjie's items. Example: at
    /// level 40 with a limit of 50, the first check returns false and hides the item-shortage
    /// marker.
    /// </summary>
    public override bool ShowRedDot()
    {
        var parser = Config.ConfigManager.Instance.GetParser<PlayerJingjieInfoParser>();
        var nowJingjieInfo = parser.Get(MeManager.MainPlayer.Jingjie);
        if (MeManager.MainPlayer.Level < nowJingjieInfo.LevelLimit)
        {
            if (myItemNotEnoughRedDotObj != null)
            {
                myItemNotEnoughRedDotObj.SetActive(false);
            }
            return false;
        }
        if (MeManager.MainPlayer.Jingjie == Common.Jingjie.Daozhu) // 已经达到最大境界没有下一级
        {
            return false;
        }
        // The next jingjie is taken as the enum value one above the current one; the Daozhu check
        // above keeps this from running past the top.
        var nextJingjieInfo = parser.Get(MeManager.MainPlayer.Jingjie + 1);
        var canItemEnough = MeManager.MainPlayer.HasItems(nextJingjieInfo.Items);
        // The shortage marker shows only when the level is high enough but the items are missing,
        // and in that case the red dot itself is off.
        if (myItemNotEnoughRedDotObj != null)
        {
            myItemNotEnoughRedDotObj.SetActive(!canItemEnough);
        }
        return canItemEnough;
    }
}
