/*
 * Drives a red dot that suggests splitting equipment. It refreshes on item splits, equip changes
 * and count changes of equipment-type items. ShowRedDot compares each equipment type's spare items
 * with the item worn in that type's slot.
 */
using Common;

public class EquipSplitPanelRedDotItem : RedDotItemBase
{
    /// <summary>
    /// Number of lower-rank spare items of one type that turns the red dot on by itself.
    /// </summary>
    const int ShowRedDotWhenEquipRankLowerThanMe = 5; 

    private void Awake()
    { 
        MyEventManager.OnItemSplit += MyEventManager_OnItemSplit;
    }

    protected override void HandlePlayerUpdate()
    {
        base.HandlePlayerUpdate();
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
        MyEventManager.OnItemSplit -= MyEventManager_OnItemSplit;
    }

    private void MyEventManager_OnItemSplit()
    {
        Refresh();
    }

    private void MainPlayer_OnEquipUpdate(EquipPos pos, int index)
    {
        Refresh();
    }

    /// <summary>
    /// Items whose id has no EquipInfo, or whose type is not an equipment type, do not trigger a
    /// refresh.
    /// </summary>
    private void MainPlayer_OnItemCountUpdate(int index, int id, int preCount, int count, AwardSourceData sourceData)
    {
        EquipInfo info = Config.ConfigManager.Instance.GetParser<EquipInfoParser>().Get(id);
        if (info == null)
        {
            return;
        }

        if (Const.EquipTypes.Contains(info.ItemInfo.ItemType))
        {
            Refresh();
        }
    }

    /// <summary>
    /// For each equipment type, an empty slot makes the method return false at once. Otherwise it
    /// counts unworn items of that type ranked below the worn one. Any such item with a level above
    /// 1 or any refine, or a count of 5 or more, makes the result true. Example: a worn rank-4 item
    /// with three plain rank-2 spares gives a count of 3, so that type does not turn the dot on.
    /// </summary>
    public override bool ShowRedDot()
    {
        var result = false;
        foreach (var itemType in Const.EquipTypes)
        {
            var pos = Config.ConfigManager.Instance.GetParser<EquipTypeInfoParser>().Get(itemType).EquipPos;

            var itemDict = MeManager.MainPlayer.FindItemsByType(itemType);
            if (!MeManager.MainPlayer.Equips.TryGetValue(pos, out var index))
            {
                return false;
            }
            var currentRank = MeManager.MainPlayer.GetItem(index).Info.Rank;

            int lowerRankCount = 0;
            foreach (var idIndexListPair in itemDict)
            {
                foreach (var itemIndex in idIndexListPair.Value)
                {
                    if (itemIndex == index) // 穿着的装备不能被分解
                        continue;
                    var itemData = MeManager.MainPlayer.GetItem(itemIndex);
                    if (itemData.Info.Rank < currentRank)
                    {
                        ++lowerRankCount;
                        // 只要有能升的，就会设置为红点状态
                        var equipData = itemData.GetParam<ItemParamEquip>();
                        if (equipData.Level > 1 || equipData.GetRefineTimes() > 0) 
                        {
                            result = true;
                            // This break leaves only the innermost loop. The remaining id groups
                            // are still scanned before the check below ends the loop over types.
                            break;
                        }
                    }
                }
            }
            if (result == true || lowerRankCount >= ShowRedDotWhenEquipRankLowerThanMe)
            {
                result = true;
                break;
            }
        }
        return result;
    }
}
