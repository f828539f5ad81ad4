/*
 * Four red-dot components for the equipment UI, each deciding ShowRedDot over a list of equip
 * positions taken from an EquipPosToggle on the same object or replaced by SetEquipPos. They react
 * to player and global equip events by calling the base Refresh, some handlers only when the event
 * touches one of their positions, checked through the Equips map from position to item index. The
 * checks are: materials enough to raise an equipped item's level, a refine still open with a
 * duplicate held, an upgrade due with its materials, and an equippable item for an empty or weaker
 * slot. Each removes its subscriptions in OnDestroy.
 */
using Common;
using Config;
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Red dot for equipped items that the player's held level materials could raise by at least one
/// level.
/// </summary>
public class EquipPanelCanLevelUpRedDotItem : RedDotItemBase
{
    /// <summary>
    /// Starts empty, so ShowRedDot returns false until a toggle list or SetEquipPos supplies
    /// positions.
    /// </summary>
    private List<EquipPos> myEquipPosList = new List<EquipPos>();

    private void Awake()
    {
        if (GetComponent<EquipPosToggle>() != null)
        {
            // Takes the toggle's list object itself, so later changes to that list are seen here
            // until SetEquipPos replaces it.
            myEquipPosList = GetComponent<EquipPosToggle>().myEquipPos;
        }

        // Global equip events are hooked in Awake, independent of the player, and unhooked in
        // OnDestroy.
        MyEventManager.OnEquipLevelUp += MyEventManager_OnEquipLevelUp;
        MyEventManager.OnEquipUpgrade += MyEventManager_OnEquipUpgrade;
    }

    protected override void HandlePlayerUpdate()
    {
        base.HandlePlayerUpdate();
        MeManager.MainPlayer.OnEquipUpdate += MainPlayer_OnEquipUpdate;
        MeManager.MainPlayer.OnItemCountUpdate += MainPlayer_OnItemCountUpdate;
    }

    private void MainPlayer_OnItemCountUpdate(int index, int id, int preCount, int count, AwardSourceData sourceData)
    {
        // Any item change refreshes, since any held level material can change the result.
        Refresh();
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();

        if (MeManager.MainPlayer != null)
        {
            MeManager.MainPlayer.OnEquipUpdate -= MainPlayer_OnEquipUpdate;
            MeManager.MainPlayer.OnItemCountUpdate -= MainPlayer_OnItemCountUpdate;
        }

        MyEventManager.OnEquipLevelUp -= MyEventManager_OnEquipLevelUp;
        MyEventManager.OnEquipUpgrade -= MyEventManager_OnEquipUpgrade;
    }

    /// <summary>
    /// The event carries an item index; it refreshes once if that index is equipped at any tracked
    /// position.
    /// </summary>
    private void MyEventManager_OnEquipUpgrade(int index)
    {
        foreach (var pos in myEquipPosList)
        {
            int valueIndex;
            if (MeManager.MainPlayer.Equips.TryGetValue(pos, out valueIndex) && index == valueIndex)
            {
                Refresh();
                return;
            }
        }
    }

    private void MyEventManager_OnEquipLevelUp(int index)
    {
        foreach (var pos in myEquipPosList)
        {
            int valueIndex;
            if (MeManager.MainPlayer.Equips.TryGetValue(pos, out valueIndex) && index == valueIndex)
            {
                Refresh();
                return;
            }
        }
    }

    private void MainPlayer_OnEquipUpdate(EquipPos pos, int index)
    {
        if (myEquipPosList.Contains(pos))
        {
            Refresh();
        }
    }
    public void SetEquipPos(EquipPos pos)
    {
        // A fresh one-position list, no longer shared with the toggle.
        this.myEquipPosList = new List<EquipPos>() { pos };
        Refresh();
    }
    public override bool ShowRedDot()
    {
        var equipLevelInfoParser = ConfigManager.Instance.GetParser<EquipLevelMatInfoParser>();
        foreach (var pos in myEquipPosList)
        {
            if (MeManager.MainPlayer.Equips.TryGetValue(pos, out int equipId))
            {
                var param = MeManager.MainPlayer.GetItem(equipId).GetParam<ItemParamEquip>();

                // Collects every level material from config that the player holds, keyed by
                // ItemIndex with its count; the same pool is counted again for each position.
                Dictionary<int, int> items = new Dictionary<int, int>();
                foreach (var mat in equipLevelInfoParser.GetAllList())
                {
                    var item = MeManager.MainPlayer.GetItemById(mat.Id);
                    if (item != null)
                    {
                        items[item.ItemIndex] = item.Count;
                    }
                }

                int addExp = equipLevelInfoParser.CalcLevelMatAddExp(MeManager.MainPlayer, items);

                var result = param.CalcNextLevelAndExp(addExp);
                // A dot shows when the total exp would move the level: at level 10, a result whose
                // Item1 is 11 returns true, while exp short of the next level keeps Item1 at 10.
                if (result.Item1 != param.Level)
                {
                    return true;
                }
            }
        }

        return false;
    }
}
/// <summary>
/// Red dot for a refinable equipped item whose refine count is below the maximum for its rank while
/// more than one item with its id is held.
/// </summary>
public class EquipPanelCanRefineRedDotItem : RedDotItemBase
{
    private List<EquipPos> myEquipPosList = new List<EquipPos>();
    private void Awake()
    {
        if (GetComponent<EquipPosToggle>() != null)
        {
            myEquipPosList = GetComponent<EquipPosToggle>().myEquipPos;
        }
    }
    protected override void HandlePlayerUpdate()
    {
        base.HandlePlayerUpdate();
        MeManager.MainPlayer.OnEquipUpdate += MainPlayer_OnEquipUpdate;
        MeManager.MainPlayer.OnEquipRefine += MainPlayer_OnEquipRefine;
        MeManager.MainPlayer.OnItemCountUpdate += MainPlayer_OnItemCountUpdate;
    }

    /// <summary>
    /// Refreshes on any item change, since a new duplicate of an equipped item can switch the dot
    /// on.
    /// </summary>
    private void MainPlayer_OnItemCountUpdate(int index, int id, int preCount, int count, AwardSourceData sourceData)
    {
        Refresh();
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();

        if (MeManager.MainPlayer != null)
        {
            MeManager.MainPlayer.OnEquipUpdate -= MainPlayer_OnEquipUpdate;
            MeManager.MainPlayer.OnEquipRefine -= MainPlayer_OnEquipRefine;
            MeManager.MainPlayer.OnItemCountUpdate -= MainPlayer_OnItemCountUpdate;
        }
    }


    private void MainPlayer_OnEquipRefine(int index)
    {
        foreach (var pos in myEquipPosList)
        {
            int valueIndex;
            if (MeManager.MainPlayer.Equips.TryGetValue(pos, out valueIndex) && index == valueIndex)
            {
                Refresh();
                return;
            }
        }
    }
    public void SetEquipPos(EquipPos pos)
    {
        this.myEquipPosList = new List<EquipPos>() { pos };
        Refresh();
    }
    private void MainPlayer_OnEquipUpdate(EquipPos pos, int index)
    {
        if (myEquipPosList.Contains(pos))
        {
            Refresh();
        }
    }
    public override bool ShowRedDot()
    {
        // Positions are checked in order and the first qualifying one returns true.
        foreach(var pos in myEquipPosList)
        {
            if (MeManager.MainPlayer.Equips.TryGetValue(pos, out int equipIndex))
            {
                var itemData = MeManager.MainPlayer.GetItem(equipIndex);
                var info = ConfigManager.Instance.GetParser<EquipInfoParser>().Get(itemData.Id);
                if (info.CanRefine)
                {
                    if (itemData.GetParam<ItemParamEquip>().GetRefineTimes() < Formula.GetPlayerEquipMaxRefineTimes(info.ItemInfo.Rank) 
                        && MeManager.MainPlayer.FindItemsById(itemData.Id).Count > 1)
                    {
                        return true;
                    }
                }
            }
        }

        return false;
    }

    
}
/// <summary>
/// Red dot for an equipped item that has reached the level limit of its upgrade level, whose next
/// upgrade level the player's jingjie allows, and whose upgrade materials are all held; it also
/// drives a separate object for upgrades that are due but unaffordable.
/// </summary>
public class EquipPanelCanUpgradeRedDotItem : RedDotItemBase
{

    private List<EquipPos> myEquipPosList = new List<EquipPos>();
    /// <summary>
    /// Shown when some upgrade is due but no position has its materials, unless myRedDotItem is
    /// showing.
    /// </summary>
    public GameObject myItemNotEnoughRedDotObj;
    [Tooltip("该红点显示时，关闭突破红点")]
    public RedDotItemBase myRedDotItem;
    private void Awake()
    {
        if (GetComponent<EquipPosToggle>() != null)
        {
            myEquipPosList = GetComponent<EquipPosToggle>().myEquipPos;
        }
        MyEventManager.OnEquipUpgrade += MyEventManager_OnEquipUpgrade;
        if (myRedDotItem != null)
        {
            // Listening to the other dot lets the not-enough object follow it without waiting for
            // this dot's own Refresh.
            myRedDotItem.OnRedDotChanged += MyRedDotItem_OnRedDotChanged;
        }
    }

    /// <summary>
    /// Uses HasItem from the last ShowRedDot, so before any refresh HasItem is null and the object
    /// stays hidden.
    /// </summary>
    private void MyRedDotItem_OnRedDotChanged(bool obj)
    {
        if(myItemNotEnoughRedDotObj !=null)
            myItemNotEnoughRedDotObj.SetActive(HasItem == false && !obj);
    }

    protected override void HandlePlayerUpdate()
    {
        base.HandlePlayerUpdate();
        MeManager.MainPlayer.OnEquipUpdate += MainPlayer_OnEquipUpdate;
        MeManager.MainPlayer.OnItemCountUpdate += MainPlayer_OnItemCountUpdate;
        MeManager.MainPlayer.OnJingjieUpdate += MainPlayer_OnJingjieUpdate;
    }

    private void MainPlayer_OnJingjieUpdate(Jingjie obj)
    {
        Refresh();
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
            MeManager.MainPlayer.OnEquipUpdate -= MainPlayer_OnEquipUpdate;
            MeManager.MainPlayer.OnItemCountUpdate -= MainPlayer_OnItemCountUpdate;
            MeManager.MainPlayer.OnJingjieUpdate -= MainPlayer_OnJingjieUpdate;
        }

        MyEventManager.OnEquipUpgrade -= MyEventManager_OnEquipUpgrade;
        if (myRedDotItem != null)
        {
            myRedDotItem.OnRedDotChanged -= MyRedDotItem_OnRedDotChanged;
        }
    }

    private void MyEventManager_OnEquipUpgrade(int index)
    {
        foreach (var pos in myEquipPosList)
        {
            int valueIndex;
            if (MeManager.MainPlayer.Equips.TryGetValue(pos, out valueIndex) && index == valueIndex)
            {
                Refresh();
                return;
            }
        }
    }
    public void SetEquipPos(EquipPos pos)
    {
        this.myEquipPosList = new List<EquipPos>() { pos };
        Refresh();
    }
    private void MainPlayer_OnEquipUpdate(EquipPos pos, int index)
    {
        if (myEquipPosList.Contains(pos))
        {
            Refresh();
        }
    }
    /// <summary>
    /// Three states: null when no position is due for upgrade, false when some are due but none has
    /// its materials, true when one has.
    /// </summary>
    private bool? HasItem;
    public override bool ShowRedDot()
    {
        HasItem = null;
        foreach (var pos in myEquipPosList)
        {
            if (MeManager.MainPlayer.Equips.TryGetValue(pos, out int index))
            {
                var item = MeManager.MainPlayer.GetItem(index);
                var param = item.GetParam<ItemParamEquip>();
                if (param.UpgradeLevel < 53)
                {
                    var upgradeInfo = ConfigManager.Instance.GetParser<EquipUpgradeInfoParser>().Get(param.UpgradeLevel);
                    // An upgrade is due when the item's level equals the limit for its current
                    // upgrade level and the next upgrade level does not exceed the jingjie's int
                    // value: upgrade level 2 with jingjie value 3 passes since 3 is not above 3.
                    if (param.Level == upgradeInfo.LevelLimit && param.UpgradeLevel + 1 <= (int)MeManager.MainPlayer.Jingjie)
                    {
                        if (HasItem == null)
                        {
                            // Marks that at least one position is due, turning null into false
                            // before the material check.
                            HasItem = false;
                        }
                        var info = ConfigManager.Instance.GetParser<EquipUpgradeMatInfoParser>().Get(item.Id, param.UpgradeLevel + 1);
                        // A false result never overwrites an earlier true; the loop stops at the
                        // first position whose materials are all held.
                        HasItem = MeManager.MainPlayer.HasItems(info.Items) ? true : HasItem;  
                        if (HasItem.Value)
                        {
                            break;
                        }
                    }
                } 
            }
        }

        if (myItemNotEnoughRedDotObj != null)
        {
            // A missing second dot counts as not showing.
            bool redItem = myRedDotItem?.IsShow ?? false;
            myItemNotEnoughRedDotObj.SetActive(HasItem == false && !redItem);
        }
        // Null, meaning nothing is due, is reported as no dot.
        return HasItem == null?false : HasItem.Value;
    }

   
}
/// <summary>
/// RequireComponent keeps an EquipPosToggle on the object, so Awake reads it without a null check;
/// the dot marks a position that is empty while fitting items are held, or filled while a
/// higher-rank fitting item is held.
/// </summary>
[RequireComponent(typeof(EquipPosToggle))]
public class EquipPanelRedDotItem : RedDotItemBase
{
    private List<EquipPos> myEquipPosList;

    private void Awake()
    {
        myEquipPosList = GetComponent<EquipPosToggle>().myEquipPos;
        // Subscribes to MeManager.MainPlayer directly in Awake, so a main player must exist when
        // this component wakes.
        MeManager.MainPlayer.OnItemCountUpdate += MainPlayer_OnItemCountUpdate;
        MeManager.MainPlayer.OnEquipUpdate += MainPlayer_OnEquipUpdate;
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();

        if (MeManager.MainPlayer != null)
        {
            MeManager.MainPlayer.OnItemCountUpdate -= MainPlayer_OnItemCountUpdate;
            MeManager.MainPlayer.OnEquipUpdate -= MainPlayer_OnEquipUpdate;
        }
    }

    public void SetEquipPos(EquipPos pos)
    {
        this.myEquipPosList = new List<EquipPos>() { pos };
        Refresh();
    }

    private void MainPlayer_OnEquipUpdate(EquipPos pos, int index)
    {
        if (myEquipPosList.Contains(pos))
        {
            Refresh();
        }
    }

    private void MainPlayer_OnItemCountUpdate(int index, int id, int preCount, int count, AwardSourceData sourceData)
    {
        // Only changes to equipment items whose type is in Const.EquipTypes and maps to a tracked
        // position refresh; other ids return early.
        var equipInfo = ConfigManager.Instance.GetParser<EquipInfoParser>().Get(id);
        if (equipInfo == null) return;

        if (Const.EquipTypes.Contains(equipInfo.ItemInfo.ItemType))
        {
            var typeInfo = ConfigManager.Instance.GetParser<EquipTypeInfoParser>().Get(equipInfo.ItemInfo.ItemType);
            if (myEquipPosList.Contains(typeInfo.EquipPos))
            {
                Refresh();
            }
        }
    }

    public override bool ShowRedDot()
    {
        var equipTypeParser = ConfigManager.Instance.GetParser<EquipTypeInfoParser>();
        foreach (var pos in myEquipPosList)
        {
            var types = equipTypeParser.GetCanEquipEquipTypes(pos);
            var items = MeManager.MainPlayer.FindItemsByType(types);
            // Empty slot: any held item of a fitting type is enough for a dot; otherwise the loop
            // moves to the next position.
            if (!MeManager.MainPlayer.Equips.TryGetValue(pos, out int equipIndex))
            {
                if (items.Count > 0)
                {
                    return true;
                }
                continue;
            }

            int rank = MeManager.MainPlayer.GetItem(equipIndex).Info.Rank;
            foreach (var pair in items)
            {
                foreach (var itemIndex in pair.Value)
                {
                    // The equipped item itself is skipped; with equipped rank 2, a held fitting
                    // item of rank 3 returns true, while an equal rank does not.
                    if (itemIndex != equipIndex && MeManager.MainPlayer.GetItem(itemIndex).Info.Rank > rank)
                    {
                        return true;
                    }
                }
            }
        }

        return false;
    }
}
