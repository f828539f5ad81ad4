/*
 * A red dot that lights when a watched skill slot holds a skill still below the SkillLevelLimit of
 * the player's Jingjie entry, and the player owns enough of the Const.GanwuId item to pay the exp
 * for the next level. It refreshes on three signals: the global skill level-up event, a skill
 * change in a watched kind, and a change in the Const.GanwuId count. Awake hooks the global event,
 * HandlePlayerUpdate hooks the player events, and OnDestroy unhooks all of them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Common;
using Config;
using Config.Parser;

public class SkillPanelCanLevelUpRedDotItem : RedDotItemBase
{
    [Serializable]
    public class SkillInfo
    {
        public ItemType SkillKind;
        public int Slot;
    }

    public List<SkillInfo> mySkillInfoList;

    void Awake()
    {
        MyEventManager.OnSkillLevelUp += MyEventManager_OnSkillLevelUp;
    }

    protected override void HandlePlayerUpdate()
    {
        base.HandlePlayerUpdate();
        MeManager.MainPlayer.OnSkillUpdate += MainPlayer_OnSkillUpdate;
        MeManager.MainPlayer.OnItemCountUpdate += MainPlayer_OnItemCountUpdate;
    }

    void MainPlayer_OnItemCountUpdate(int index, int id, int preCount, int count, AwardSourceData sourceData)
    {
        if (id == Const.GanwuId)
        {
            Refresh();
        }
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        if(MeManager.MainPlayer != null)
        {
            MeManager.MainPlayer.OnSkillUpdate -= MainPlayer_OnSkillUpdate;
            MeManager.MainPlayer.OnItemCountUpdate -= MainPlayer_OnItemCountUpdate;
        }
        MyEventManager.OnSkillLevelUp -= MyEventManager_OnSkillLevelUp;
    }

    /// <summary>
    /// Compares the leveled skill's item index with the skill currently in each watched slot, and
    /// refreshes once on the first match.
    /// </summary>
    void MyEventManager_OnSkillLevelUp(int index)
    {
        foreach (var item in mySkillInfoList)
        {
            if(MeManager.MainPlayer.GetSkill(item.SkillKind, item.Slot) == index)
            {
                Refresh();
                break;
            }
        }
    }

    /// <summary>
    /// Only the kind is compared, so a change in any slot of a watched kind triggers a refresh.
    /// </summary>
    void MainPlayer_OnSkillUpdate(ItemType skillKind, int slot, int fromIndex, int toIndex)
    {
        foreach (var item in mySkillInfoList)
        {
            if (item.SkillKind == skillKind)
            {
                Refresh();
                break;
            }
        }
    }

    /// <summary>
    /// Replaces all watched slots with this single one and refreshes at once.
    /// </summary>
    public void SetSkillKind(ItemType skillKind, int slot)
    {
        mySkillInfoList = new List<SkillInfo>() { new SkillInfo() { SkillKind = skillKind, Slot = slot } };
        Refresh();
    }

    public override bool ShowRedDot()
    {
        // Returns true at the first watched slot that qualifies.
        foreach (var item in mySkillInfoList)
        {
            var skillIndex = MeManager.MainPlayer.GetSkill(item.SkillKind, item.Slot);
            // Zero means the slot is empty, so that slot is skipped.
            if (skillIndex != 0)
            {
                var playerJingjieInfo = ConfigManager.Instance.GetParser<PlayerJingjieInfoParser>().Get(MeManager.MainPlayer.Jingjie);
                var currentLevel = MeManager.MainPlayer.GetItem(skillIndex).GetParam<ItemParamSkill>().Level;
                // Example: level 5, a limit of 10 and 200 exp needed; owning 250 lights the dot
                // and owning 150 does not. A skill at the limit never lights it.
                if (currentLevel < playerJingjieInfo.SkillLevelLimit)
                {
                    var ganwuAmount = MeManager.MainPlayer.GetItemAmount(Const.GanwuId);
                    var needExp = ConfigManager.Instance.GetParser<LevelExpParser>().GetLevelUpExp(LevelExpParser.PLAYER_SKILL_LEVEL_UP_ID, currentLevel);
                    if(ganwuAmount >= needExp)
                        return true;
                }
            }
        }
        return false;
    }
}
