/*
 * Lists every unworn equipment item as a toggle for the split selection. Init rebuilds the toggles
 * from the parent's sorted list when the panel is enabled and after each split, pre-checking items
 * that are already selected. A user toggle calls SetItemValue on the parent. Refresh brings the
 * toggle states back in line with the selection set while the toggle handler is suppressed, so the
 * sync does not feed back into the selection.
 */
using System.Collections.Generic;
using Common;
using Config;
using UnityEngine;
using UnityEngine.UI;

public class EquipSplitPanelListPanel : PlayerUIBase
{
    public EquipSplitPanel mySplitPanel;
    public Transform myEquipSlot;
    public GameObject myEquipItemPrefab;

    /// <summary>
    /// Maps each listed item index to its row object. Refresh walks this map.
    /// </summary>
    public Dictionary<int, GameObject> myItemDict = new Dictionary<int, GameObject>();

    void Awake()
    {
        mySplitPanel.myDetailPanel.OnSplitEquip += MyDetailPanel_OnSplitEquip;
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        mySplitPanel.myDetailPanel.OnSplitEquip -= MyDetailPanel_OnSplitEquip;
    }

    private void MyDetailPanel_OnSplitEquip()
    {
        Init();
    }

    private void OnEnable()
    {
        Init();
    }

    protected override void Init()
    {
        myItemDict.Clear();
        UIUtils.DestroyActivedChildren(myEquipSlot);
        foreach (var index in mySplitPanel.myAllItemList)
        {
            // Repeats the worn-equipment check from RefreshItem, so equipment put on after the
            // list was built is also left out.
            if (!MeManager.MainPlayer.Equips.ContainsValue(index))
            {
                var itemData = MeManager.MainPlayer.GetItem(index);
                EquipInfo equipInfo = ConfigManager.Instance.GetParser<EquipInfoParser>().Get(itemData.Info.ClassId);
                var obj = UIUtils.Instantiate(myEquipItemPrefab, myEquipSlot, false);
                obj.GetComponent<EquipSplitPanelListPanelItem>().Init(itemData);
                var toggle = obj.GetComponent<Toggle>();
                if (mySplitPanel.mySelectedItemSet.Contains(index))
                {
                    // isOn is set before the listener is added, so pre-checking does not call
                    // SetItemValue.
                    toggle.isOn = true;
                }
                toggle.onValueChanged.AddListener((value) =>
                {
                    onToggleValeChanged(value, itemData);
                });
                obj.SetActive(true);
                myItemDict.Add(index, obj);
            }
        }
    }

    /// <summary>
    /// False only while Refresh writes toggle states; onToggleValeChanged ignores changes during
    /// that time.
    /// </summary>
    bool myFireValueChanged = true;
    public void Refresh()
    {
        myFireValueChanged = false;
        foreach (var item in myItemDict)
        {
            var toggle = item.Value.GetComponent<Toggle>();
            var itemData = item.Value.GetComponent<EquipSplitPanelListPanelItem>().myItemData;
            toggle.isOn = mySplitPanel.mySelectedItemSet.Contains(item.Key);
        }
        myFireValueChanged = true;
    }

    private void onToggleValeChanged(bool value, ItemData itemData)
    {
        if(!myFireValueChanged)
        {
            return;
        }
        // SetItemValue raises the selection event, so the detail panel redraws after each manual
        // toggle.
        mySplitPanel.SetItemValue(itemData.ItemIndex, value);
    }
}
