/*
 * Shows the player's bag filtered by the selected item-type toggle. It keeps one
 * PlayerBagPanelItem per item in a map keyed by the item's bag index. Choosing a type rebuilds the
 * whole list from MeManager.MainPlayer.Items in sorted order, while later count updates change or
 * remove single entries without a rebuild. Selecting an icon opens the info dialog and, for skill
 * pieces, the skill merge button.
 */
using Common;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class PlayerBagPanel : MonoBehaviour, IWindowHandler
{
    public ItemInfoDialog myInfoPanel;
    public Transform mySlot;
    public UIToggleGroup myToggle;
    public GameObject myItemPrefab;
    public Button mySkillMergeBtn;

    private ItemData myItemData;
    private Dictionary<int, GameObject> Icons = new Dictionary<int, GameObject>();

    private void Awake()
    {
        mySkillMergeBtn.onClick.AddListener(OnSkillMergeBtnClick);
        MeManager.MainPlayer.OnItemCountUpdate += MainPlayer_OnItemCountUpdate;
    }

    private void Start()
    {
        myToggle.onToggleChanged += MyToggle_onToggleChanged;
        // Applies the toggle that is already selected, since no change event fires for it.
        if (myToggle.CurrentSelect != null)
        {
            MyToggle_onToggleChanged(myToggle.CurrentSelect);
        }
    }

    private void OnDestroy()
    {
        myToggle.onToggleChanged -= MyToggle_onToggleChanged;
        MeManager.MainPlayer.OnItemCountUpdate -= MainPlayer_OnItemCountUpdate;
    }


    private void MainPlayer_OnItemCountUpdate(int index, int id, int preCount, int count, AwardSourceData sourceData)
    {
        // Only items currently shown are handled; updates for other bag indexes are ignored.
        if (!Icons.TryGetValue(index, out GameObject myItem))
        {
            return;
        }

        // A count of zero means the stack is gone, so its icon is destroyed and dropped from the
        // map.
        if (count == 0)
        {
            Destroy(myItem);
            Icons.Remove(index);
        }
        else
        {
            ItemData item = MeManager.MainPlayer.GetItem(index);
            myItem.GetComponent<PlayerBagPanelItem>().Init(item);
        }
    }

    private void OnSkillMergeBtnClick()
    {
        // Piece ids sit SKILL_PIECE_OFFSET above the skill id; the callback given to the dialog
        // hides the merge button.
        int skillId = myItemData.Id - SkillInfoParser.SKILL_PIECE_OFFSET;
        WindowManager.Instance.Popup(WindowName.SKILL_MERGE_CONFIRM_DIALOG, null).GetComponent<SkillMergeConfirmDialog>().Init(skillId, () => { mySkillMergeBtn.gameObject.SetActive(false); });
    }

    private void MyToggle_onToggleChanged(GameObject obj)
    {
        ItemTypesToggle toggle = obj.GetComponent<ItemTypesToggle>();
        List<ItemData> itemList = GetItems(toggle.myTypes);
        InitByItems(itemList);
    }

    private void InitByItems(List<ItemData> itemList)
    {
        foreach (KeyValuePair<int, GameObject> kv in Icons)
        {
            Destroy(kv.Value);
        }
        Icons.Clear();
        foreach (ItemData item in itemList)
        {
            GameObject go = UIUtils.Instantiate(myItemPrefab, mySlot, false);
            go.SetActive(true);
            go.GetComponent<PlayerBagPanelItem>().Init(item);
            // Keyed by ItemIndex because count updates report the bag index; Add throws if two
            // items share one index.
            Icons.Add(item.ItemIndex, go);
            go.GetComponent<Toggle>().onValueChanged.AddListener((value) => { HandleIconClick(value, item); });
        }
    }

    private void HandleIconClick(bool value, ItemData itemData)
    {
        // Deselection events carry false and are ignored, so only the newly selected icon updates
        // the dialog.
        if (value)
        {
            myItemData = itemData;
            myInfoPanel.gameObject.SetActive(true);
            myInfoPanel.Init(itemData.Info.ClassId, 0);
            //不是技能碎片，隐藏技能融合按钮
            if (Common.Const.SkillPieceTypes.Contains(itemData.Info.ItemType))
            {
                //减去常量获得技能Id
                mySkillMergeBtn.gameObject.SetActive(!MeManager.MainPlayer.HasItem(itemData.Id - SkillInfoParser.SKILL_PIECE_OFFSET, 1));
                mySkillMergeBtn.GetComponent<SkillCanMergeRedDotItem>().Init(itemData.Id);
            }
            else
            {
                mySkillMergeBtn.gameObject.SetActive(false);
            }
        }
    }

    private List<ItemData> GetItems(List<ItemType> types)
    {
        List<ItemData> itemList = new List<ItemData>();
        foreach (var kv in MeManager.MainPlayer.Items)
        {
            if (kv.Value.Info != null && types.Contains(kv.Value.Info.ItemType))
            {
                itemList.Add(kv.Value);
            }
        }
        // Pairs of equipment sort by weighted differences: equipped first, then higher Rank,
        // UpgradeLevel, refine times and Level. Example: if l is equipped and r is not, the sum
        // starts with (0 - 1) × 1000000000, a large negative, so l comes first. Each tier only
        // decides the order while the differences below it stay inside its weight band.
        itemList.Sort(delegate (ItemData l, ItemData r)
        {
            //装备另外排序
            if (Const.EquipTypes.Contains(l.Info.ItemType) && Const.EquipTypes.Contains(r.Info.ItemType))
            {
                var lItem = l.GetParam<ItemParamEquip>();
                var rItem = r.GetParam<ItemParamEquip>();
                bool lHit = MeManager.MainPlayer.Equips.ContainsValue(l.ItemIndex);
                return (Convert.ToInt32(MeManager.MainPlayer.Equips.ContainsValue(r.ItemIndex)) - Convert.ToInt32(lHit)) * 1000000000
                    + (r.Info.Rank - l.Info.Rank) * 10000000
                    + (rItem.UpgradeLevel - lItem.UpgradeLevel) * 100000
                    + (rItem.GetRefineTimes() - lItem.GetRefineTimes()) * 1000
                    + (rItem.Level - lItem.Level);
            }
            // Other pairs, including a mix of equipment and non-equipment, follow the toggle's
            // type order, then higher Quality, then higher ClassId.
            return (types.IndexOf(l.Info.ItemType) - types.IndexOf(r.Info.ItemType)) * 100000
                + (r.Info.Quality - l.Info.Quality) * 1000
                + r.Info.ClassId - l.Info.ClassId;
        });
        return itemList;
    }


    public void OnOpen(object data)
    {
        // Turns a toggle back on in each group if the group does not allow all toggles to be off.
        myToggle.myGroup.EnsureValidState();
        mySlot.GetComponent<ToggleGroup>().EnsureValidState();
    }

    public void OnClose()
    {
        // Clears both selections when the window closes, sending callbacks.
        myToggle.myGroup.SetAllTogglesOff(true);
        mySlot.GetComponent<ToggleGroup>().SetAllTogglesOff(true);
    }
}
