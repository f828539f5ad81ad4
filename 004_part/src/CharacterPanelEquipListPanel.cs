/*
 * Builds the list of items the player could put into one slot. It gathers inventory items of every
 * type the slot accepts, sorts them, skips any the profession cannot equip, and creates one list
 * entry for each remaining item, keyed by item index in myItemDict. The entry whose index matches
 * the one passed in starts toggled on. When the panel is disabled, the new-mark of every listed
 * item is cleared.
 */
using System;
using System.Collections.Generic;
using Config;
using Common;
using UnityEngine;
using UnityEngine.UI;
public class CharacterPanelEquipListPanel : PlayerUIBase
{
    public Transform myEquipSlot;
    public UIToggleGroup myToggleGroup;
    public GameObject myEquipItemPrefab;
    public Dictionary<int, GameObject> myItemDict = new Dictionary<int, GameObject>();

    EquipPos EquipPos;


    void OnDisable()
    {
        foreach (var item in myItemDict)
        {
            ItemNewMarkManager.Instance.RemoveNewItem(item.Key);
        }
    }

    public void Init(EquipPos pos, int index)
    {
        EquipPos = pos;

        var player = MeManager.MainPlayer;
        // Old entries are destroyed and the dictionary is cleared, so repeated Init calls rebuild
        // the list rather than add to it.
        myEquipSlot.DestroyActivedChildren();
        player.Equips.TryGetValue(EquipPos, out var equipedIndex);

        myItemDict.Clear();

        var types = ConfigManager.Instance.GetParser<EquipTypeInfoParser>().GetCanEquipEquipTypes(EquipPos);
    
        var items = MeManager.MainPlayer.FindItemsByType(types);
        var indexList = new List<int>();
        // FindItemsByType returns groups of item indices, which are flattened into one list.
        foreach (var item in items)
        {
            indexList.AddRange(item.Value);
        }
        // Sorts in descending order by worn state, then rank, upgrade level, refine times and
        // level, by scaling each difference with a smaller weight. If x is worn and y is not, the
        // first term is (0-1)*1000000000, a negative value, so x comes first. If neither is worn,
        // y rank 5 against x rank 3 adds 2*10000000, putting y ahead.
        indexList.Sort((x, y) =>
        {
            var xitem = player.GetItem(x);
            var yitem = player.GetItem(y);
            var xparam = xitem.GetParam<ItemParamEquip>();
            var yparam = yitem.GetParam<ItemParamEquip>();
            var xWearMask = player.Equips.ContainsValue(x);
            return (Convert.ToInt32(player.Equips.ContainsValue(y)) - Convert.ToInt32(xWearMask)) * 1000000000
            + (yitem.Info.Rank - xitem.Info.Rank) * 10000000
            + (yparam.UpgradeLevel - xparam.UpgradeLevel) * 100000
            + (yparam.GetRefineTimes() - xparam.GetRefineTimes()) * 1000
            + (yparam.Level - xparam.Level);
        });
        foreach (var itemIndex in indexList)
        {
            var itemData = MeManager.MainPlayer.GetItem(itemIndex);
            var itemConfig = ConfigManager.Instance.GetParser<EquipInfoParser>().Get(itemData.Info.ClassId);
            var mask = ConfigManager.Instance.GetParser<EquipTypeInfoParser>().CanEquip(MeManager.MainPlayer.Profession, itemConfig.ItemInfo.ItemType, pos);
            // A non-zero mask means the profession cannot equip the item, so it is left out of the
            // list.
            if (mask != 0)
            {
                continue;
            }

            var item = myEquipSlot.Instantiate(myEquipItemPrefab, false);
            item.GetComponent<CharacterPanelEquipListPanelItem>().Init(itemData, EquipPos);
            item.SetActive(true);

            // The currently worn item starts as the selected entry.
            if (itemIndex == index)
            {
                item.GetComponent<Toggle>().isOn = true;
            }

            myItemDict.Add(itemIndex, item);



        }

    }
}
