/*
 * A red dot that lights when a watched skill slot holds a skill below Formula.MaxRank, and the
 * player owns enough of that skill's piece item for the next rank. It refreshes on the global
 * skill rank-up event, on a skill change in a watched kind, and on any item count change. Awake
 * hooks the global event, HandlePlayerUpdate hooks the player events, and OnDestroy unhooks all of
 * them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Common;
using Config;
using Config.Parser;

public class SkillPanelCanRankUpRedDotItem : RedDotItemBase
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
        MyEventManager.OnSkillRankUp += MainPlayer_OnSkillRankUp;
    }

    protected override void HandlePlayerUpdate()
    {
        base.HandlePlayerUpdate();
        MeManager.MainPlayer.OnSkillUpdate += MainPlayer_OnSkillUpdate;
        MeManager.MainPlayer.OnItemCountUpdate += MainPlayer_OnItemCountUpdate;
    }

    /// <summary>
    /// Not filtered by item id, so every count change re-runs the check.
    /// </summary>
    void MainPlayer_OnItemCountUpdate(int index, int id, int preCount, int count, AwardSourceData sourceData)
    {
        Refresh();
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        MyEventManager.OnSkillRankUp -= MainPlayer_OnSkillRankUp;
        if (MeManager.MainPlayer != null)
        {
            MeManager.MainPlayer.OnSkillUpdate -= MainPlayer_OnSkillUpdate;
            MeManager.MainPlayer.OnItemCountUpdate -= MainPlayer_OnItemCountUpdate;
        }
    }

    /// <summary>
    /// Refreshes only when the ranked skill is the one sitting in a watched slot.
    /// </summary>
    void MainPlayer_OnSkillRankUp(int index)
    {
        foreach (var item in mySkillInfoList)
        {
            if (MeManager.MainPlayer.GetSkill(item.SkillKind, item.Slot) == index)
            {
                Refresh();
                break;
            }
        }
    }

    /// <summary>
    /// A change in any slot of a watched kind triggers a refresh.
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

    public object ConfigMnager
    {
        get;
        private set;
    }

    /// <summary>
    /// Replaces the watched slots with this single one and refreshes.
    /// </summary>
    public void SetSkillKind(ItemType skillKind, int slot)
    {
        mySkillInfoList = new List<SkillInfo>() { new SkillInfo() { SkillKind = skillKind, Slot = slot } };
        Refresh();
    }

    public override bool ShowRedDot()
    {
        foreach (var item in mySkillInfoList)
        {
            int index = MeManager.MainPlayer.GetSkill(item.SkillKind, item.Slot);
            // Zero marks an empty slot.
            if (index != 0)
            {
                var rank = MeManager.MainPlayer.GetItem(index).GetParam<ItemParamSkill>().Rank;
                if (rank < Formula.MaxRank)
                {
                    // The piece cost depends on the current rank. The piece item id is the skill
                    // item's Id plus SKILL_PIECE_OFFSET. Needing 20 pieces and owning 20 lights
                    // the dot; owning 19 does not.
                    var needItemCount = ConfigManager.Instance.GetParser<SkillRankInfoParser>().GetRankUpPiece(rank);
                    var itemData = MeManager.MainPlayer.GetItem(index);
                    if (MeManager.MainPlayer.GetItemAmount(itemData.Id + SkillInfoParser.SKILL_PIECE_OFFSET) >= needItemCount)
                        return true;
                }
            }
        }
        return false;
    }
}
