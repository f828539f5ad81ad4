/*
 * Holds the selection state for splitting equipment that is in the bag but not worn. RefreshItem
 * rebuilds the sorted list of candidate item indices and a rank-to-indices map. SetItemValue and
 * SetItemValueByRank edit the selection, which is kept as a list for order plus a set for fast
 * lookup, and they raise OnSelectedItemChanged so the detail panel can redraw. Enabling the panel
 * hooks the list button and back button and refreshes the items; disabling unhooks them.
 */
using System;
using System.Collections.Generic;
using Common;
using UnityEngine;
using UnityEngine.UI;

public class EquipSplitPanel : PlayerUIBase
{
    public CommonTabPanel myTabPanel;
    public CommonBackBtn myBackBtn;
    public EquipSplitPanelListPanel myListPanel;
    public EquipSplitPanelDetailPanel myDetailPanel;

    // 用来封装背包里存储的id的列表，用来排序，记录已选
    public List<int> myAllItemList = new List<int>();
    // 这里存储被选装备的id
    public List<int> mySelectedItemList = new List<int>();
    /// <summary>
    /// Mirrors mySelectedItemList. Both are changed together in SetItemValue and ClearSelectedItem,
    /// so Contains on the set always agrees with the list.
    /// </summary>
    public HashSet<int> mySelectedItemSet = new HashSet<int>();

    // key：品阶，value：List<Index>，存储对应品阶的Index
    public Dictionary<int, List<int>> myRank2IndexListDict = new Dictionary<int, List<int>>();

    /// <summary>
    /// Raised after a selection change. SetItemValueByRank raises it once for a whole batch.
    /// </summary>
    public event Action OnSelectedItemChanged;

    void Awake()
    {
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
    }

    private void OnEnable()
    {
        myTabPanel.myListBtn.onClick.AddListener(ShowListPanel);
        myBackBtn.OnBack += MyBackBtn_OnBack;
        // Rebuilding on every enable picks up equipment that was gained or put on while the panel
        // was hidden.
        RefreshItem();
    }

    private void OnDisable()
    {
        myTabPanel.myListBtn.onClick.RemoveListener(ShowListPanel);
        myBackBtn.OnBack -= MyBackBtn_OnBack;
    }


    /// <summary>
    /// Does not raise OnSelectedItemChanged, so callers redraw by themselves, as the split callback
    /// does.
    /// </summary>
    public void ClearSelectedItem()
    {
        mySelectedItemList.Clear();
        mySelectedItemSet.Clear();
    }

    public void RefreshItem()
    {
        Player player = MeManager.MainPlayer;
        var idDict = MeManager.MainPlayer.FindItemsByType(Const.EquipTypes);
        myAllItemList.Clear();
        myRank2IndexListDict.Clear();
        foreach (var idToIndexListPair in idDict)
        {
            foreach (var index in idToIndexListPair.Value)
            {
                // Indices held in an equip slot are left out, so worn equipment is never offered
                // for splitting.
                if (!MeManager.MainPlayer.Equips.ContainsValue(index))
                {
                    myAllItemList.Add(index);
                    var itemData = MeManager.MainPlayer.GetItem(index);
                    // Groups candidates by rank for the quick-select buttons. The stored value is
                    // the same bag index that goes into myAllItemList.
                    Utils.AddToDictList(myRank2IndexListDict, itemData.Info.Rank, itemData.ItemIndex);
                }
            }
        }

        // The weighted difference sorts by rank descending, then by upgrade level, refine times
        // and level, all descending. Example: with equal rank and upgrade level, y refined twice
        // and x once gives 1000 plus the level difference, so y sorts first while the level gap
        // stays under 1000.
        myAllItemList.Sort((x, y) =>
        {
            ItemData xData = player.GetItem(x);
            ItemData yData = player.GetItem(y);
            ItemParamEquip xEquip = xData.GetParam<ItemParamEquip>();
            ItemParamEquip yEquip = yData.GetParam<ItemParamEquip>();
            return (yData.Info.Rank - xData.Info.Rank) * 10000000 + (yEquip.UpgradeLevel - xEquip.UpgradeLevel) * 100000 + (yEquip.GetRefineTimes() - xEquip.GetRefineTimes()) * 1000 + (yEquip.Level - xEquip.Level);
        });
    }

    /// <summary>
    /// Adding an index that is already selected, or removing one that is not, changes nothing.
    /// Passing notify as false lets batch callers raise the event once at the end.
    /// </summary>
    public void SetItemValue(int index, bool selected, bool notify = true)
    {
        if (selected)
        {
            if (!mySelectedItemSet.Contains(index))
            {
                mySelectedItemList.Add(index);
                mySelectedItemSet.Add(index);
            }
        }
        else
        {
            if (mySelectedItemSet.Contains(index))
            {
                mySelectedItemList.Remove(index);
                mySelectedItemSet.Remove(index);
            }
        }

        if(notify)
        {
            OnSelectedItemChanged?.Invoke();
        }
    }


    /// <summary>
    /// A rank with no unworn equipment returns without raising the event.
    /// </summary>
    public void SetItemValueByRank(int rank, bool selected)
    {
        if (!myRank2IndexListDict.TryGetValue(rank, out List<int> indexList))
        {
            return;
        }

        foreach (var index in indexList)
        {
            SetItemValue(index, selected, false);
        }

        OnSelectedItemChanged?.Invoke();
    }

    private void MyBackBtn_OnBack()
    {
        HideListPanel();
    }

    /// <summary>
    /// Swaps the tab panel for the list view and shows the back control. HideListPanel reverses all
    /// three steps and is what the back button triggers.
    /// </summary>
    public void ShowListPanel()
    {
        myTabPanel.gameObject.SetActive(false);
        myListPanel.gameObject.SetActive(true);
        myBackBtn.ShowBackObj();
    }

    public void HideListPanel()
    {
        myTabPanel.gameObject.SetActive(true);
        myListPanel.gameObject.SetActive(false);
        myBackBtn.HideBackObj();
    }
}
