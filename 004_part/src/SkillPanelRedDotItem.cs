/*
 * A red dot that lights when a watched skill slot is empty and the player owns more items of that
 * skill kind than are already placed in skill slots. It refreshes when a skill of a watched kind
 * changes, or when the count of an item of a watched skill kind changes. HandlePlayerUpdate hooks
 * the player events and OnDestroy unhooks them.
 */
using Common;
using Config;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class SkillPanelRedDotItem : RedDotItemBase
{
    [Serializable]
    public class SkillInfo
    {
        public ItemType SkillKind;
        public int Slot;
    }

    public List<SkillInfo> mySkillInfoList;

    protected override void HandlePlayerUpdate()
    {
        base.HandlePlayerUpdate();
        MeManager.MainPlayer.OnItemCountUpdate += MainPlayer_OnItemCountUpdate;
        MeManager.MainPlayer.OnSkillUpdate += MainPlayer_OnSkillUpdate;
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        if(MeManager.MainPlayer != null)
        {
            MeManager.MainPlayer.OnItemCountUpdate -= MainPlayer_OnItemCountUpdate;
            MeManager.MainPlayer.OnSkillUpdate -= MainPlayer_OnSkillUpdate;
        }
    }

    /// <summary>
    /// The slot is ignored, so any change in a watched kind triggers a refresh.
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
    /// Replaces the watched slots with this single one and refreshes.
    /// </summary>
    public void SetSkillKind(ItemType skillKind, int slot)
    {
        mySkillInfoList = new List<SkillInfo>() { new SkillInfo() { SkillKind = skillKind, Slot = slot } };
        Refresh();
    }


    void MainPlayer_OnItemCountUpdate(int index, int id, int preCount, int count, AwardSourceData sourceData)
    {
        // Looks up the changed item's type. Only a type listed in Const.SkillTypes that also
        // matches a watched kind causes a refresh.
        var parser = ConfigManager.Instance.GetParser<ItemInfoParser>();
        var info = parser.Get(id);
        if (Const.SkillTypes.Contains(info.ItemType))
        {
            foreach (var item in mySkillInfoList)
            {
                if (item.SkillKind == info.ItemType)
                {
                    Refresh();
                    break;
                }
            }
        }
    }

    public override bool ShowRedDot()
    {
        foreach (var item in mySkillInfoList)
        {
            // bagDic is fetched for every entry but is used only when the slot is empty.
            var bagDic = MeManager.MainPlayer.FindItemsByType(item.SkillKind);
            if (MeManager.MainPlayer.GetSkill(item.SkillKind, item.Slot) == 0)
            {
                var list = MeManager.MainPlayer.GetSkillItems(item.SkillKind);
                // Example: owning 3 with 2 in slots leaves 1 to place, so the dot lights; owning 2
                // with 2 in slots does not.
                if (bagDic.Count - list.Count > 0)
                    return true;
            }
        }
        return false;
    }

}
