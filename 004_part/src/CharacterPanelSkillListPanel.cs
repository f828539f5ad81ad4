/*
 * Builds the list of owned skills for one skill kind, with each entry an instance of the item
 * prefab under mySkillSlot. Init regroups all owned skills by kind, sorts the chosen kind's list
 * and rebuilds the entries. It then turns on the entry already in the slot and records each entry
 * in myItemDict by item index. Disabling the panel clears the new-item mark of every skill of the
 * current kind.
 */
using System.Collections.Generic;
using Common;
using Config;
using UnityEngine;
using UnityEngine.UI;

public class CharacterPanelSkillListPanel : PlayerUIBase
{
    /// <summary>
    /// Keyed by player item index; other panels look up entries here to refresh them.
    /// </summary>
    public Dictionary<int, GameObject> myItemDict = new();
    public UIToggleGroup myToggleGroup;
    public Transform mySkillSlot;
    public GameObject mySkillItemPrefab;
    /// <summary>
    /// Holds the class ids of owned skills, grouped by skill kind and rebuilt on every Init.
    /// </summary>
    private Dictionary<ItemType, List<int>> SkillKind2ClassId = new Dictionary<ItemType, List<int>>();
    
    private ItemType SkillKind;
    private int SkillIndex;
    private int Slot;

    private void OnDisable()
    {
        // Covers only kinds grouped by an earlier Init; before that the dictionary is empty and
        // nothing is cleared.
        if (SkillKind2ClassId.TryGetValue(SkillKind, out List<int> items))
        foreach (int classId in items)
        {
            ItemData itemData = MeManager.MainPlayer.GetItemById(classId);
            ItemNewMarkManager.Instance.RemoveNewItem(itemData.ItemIndex);
        }
    }

    private void RefreshSkillDict()
    {
        SkillKind2ClassId.Clear();
        // Every kind gets a list first, so a kind with no owned skills yields an empty list in
        // Init instead of a missing key.
        foreach (ItemType skillKind in Const.SkillTypes)
        {
            SkillKind2ClassId.Add(skillKind, new List<int>());
        }
        foreach (KeyValuePair<int, List<int>> kv in MeManager.MainPlayer.FindItemsByType(Const.SkillTypes))
        {
            SkillInfo info = ConfigManager.Instance.GetParser<SkillInfoParser>().Get(kv.Key);
            // The kind comes from the skill config and must be one of Const.SkillTypes, or the
            // indexer throws.
            SkillKind2ClassId[info.ItemInfo.ItemType].Add(kv.Key);
        }
    }

    public void Init(ItemType skillKind, int skillIndex, int slot)
    {
        SkillKind = skillKind;
        SkillIndex = skillIndex;
        Slot = slot;
        RefreshSkillDict();

        Player player = MeManager.MainPlayer;
        List<int> skills = SkillKind2ClassId[SkillKind];
        List<int> equipedSkills = new List<int>();
        if (player.EquipedSkills.TryGetValue(skillKind, out var skillPos2Index)) {
            equipedSkills.AddRange(skillPos2Index.Values);
        }
        // Orders equipped skills first, then higher rank, then higher level. Example: with both
        // unequipped, y at rank 3 and x at rank 2 give (3 - 2) * 10000 = 10000 > 0, so y comes
        // before x. An equipped x against an unequipped y gives -1000000000, so x comes first.
        skills.Sort((x, y)=> {
            ItemData itemX =  player.GetItemById(x);
            ItemData itemY =  player.GetItemById(y);
            ItemParamSkill xParam = player.GetPlayerSkillData(x);
            ItemParamSkill yParam = player.GetPlayerSkillData(y);
            bool xEquiped = equipedSkills.Contains(itemX.ItemIndex);
            bool yEquiped = equipedSkills.Contains(itemY.ItemIndex);
            int ret = (System.Convert.ToInt32(yEquiped) - System.Convert.ToInt32(xEquiped)) * 1000000000 +
                (yParam.Rank - xParam.Rank) * 10000 + (yParam.Level - xParam.Level);
            return ret;
        });
        // Old entries and keys are dropped first; the Add below still throws if two skills share
        // an item index.
        UIUtils.DestroyActivedChildren(mySkillSlot);
        myItemDict.Clear();
        foreach (var skillClassId in skills)
        {
            GameObject item = UIUtils.Instantiate(mySkillItemPrefab, mySkillSlot, false);
            ItemData data = MeManager.MainPlayer.GetItemById(skillClassId);
            item.GetComponent<CharacterPanelSkillListPanelItem>().Init(SkillKind, Slot, data);
            item.SetActive(true);
            // Only the entry already in the slot is switched on; with an empty slot no entry
            // starts selected.
            if(data.ItemIndex == skillIndex)
            {
                item.GetComponent<Toggle>().isOn = true;
            }
            myItemDict.Add(data.ItemIndex, item);
        }
    }
}
