/*
 * Shows the current split selection and carries out the split. Awake hooks the split button, the
 * parent panel's selection event, one quick-select button per rank, and an award handler. Refresh
 * redraws the count text, one slot per selected item padded with empty slots, and each rank
 * button's None, Part or All state. After a split completes, the parent clears and rebuilds its
 * lists, this panel redraws, and OnSplitEquip lets the list panel rebuild. Awards from an item
 * split open in an award popup.
 */
using System;
using System.Collections.Generic;
using Common;
using UnityEngine;
using UnityEngine.UI;

public class EquipSplitPanelDetailPanel : PlayerUIBase
{
    public EquipSplitPanel mySplitPanel;
    public MultiLanguageText mySelectedCountText;

    public Transform myItemSlot;
    public GameObject myItemPrefab;

    public List<EquipSplitPanelDetailPanelQuickSelectItem> myQuickSelectedItems;
    public Button mySplitBtn;

    /// <summary>
    /// Shortcut to the list panel owned by the parent split panel.
    /// </summary>
    public EquipSplitPanelListPanel myListPanel => mySplitPanel.myListPanel;

    /// <summary>
    /// Minimum number of slots drawn. With 3 items selected, 5 empty slots follow.
    /// </summary>
    public int myDefaultItemCount = 8;

    public event Action OnSplitEquip;

    void Awake()
    {
        mySplitBtn.onClick.AddListener(onSplitBtnClick);
        mySplitPanel.OnSelectedItemChanged += Refresh;

        for (int i = 0; i < myQuickSelectedItems.Count; ++i)
        {
            // Copying the loop variable gives each lambda its own rank. A button's position in the
            // list is used as its rank number.
            int rank = i;
            myQuickSelectedItems[i].OnSelectedTypeChanged += (type) => { EquipSplitPanelDetailPanel_OnSelectedTypeChanged(type, rank); };
        }

        AwardManager.Instance.RegisterHandler(HandleAward);
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();

        mySplitPanel.OnSelectedItemChanged -= Refresh;
        for (int i = 0; i < myQuickSelectedItems.Count; ++i)
        {
            int rank = i;
            myQuickSelectedItems[i].OnSelectedTypeChanged -= (type) => { EquipSplitPanelDetailPanel_OnSelectedTypeChanged(type, rank); };
        }

        AwardManager.Instance.RemoveHandler(HandleAward);
    }

    /// <summary>
    /// Part has no case, so only None and All change the selection. Afterwards both the list
    /// toggles and this panel are redrawn.
    /// </summary>
    private void EquipSplitPanelDetailPanel_OnSelectedTypeChanged(EquipSplitPanelDetailPanelQuickSelectItem.SelectedType type, int rank)
    {
        switch (type)
        {
            case EquipSplitPanelDetailPanelQuickSelectItem.SelectedType.None:
                {
                    mySplitPanel.SetItemValueByRank(rank, false);
                    break;
                }
            case EquipSplitPanelDetailPanelQuickSelectItem.SelectedType.All:
                {
                    mySplitPanel.SetItemValueByRank(rank, true);
                    break;
                }
        }
        mySplitPanel.myListPanel.Refresh();
        Refresh();
    }

    /// <summary>
    /// Returns true only for awards from an item split, after opening the award popup with the
    /// split-success text. Any other award returns false and is left for other handlers.
    /// </summary>
    private bool HandleAward(PlayerAwardMsg msg)
    {
        if (msg.SourceData.SourceOperate != SourceOperate.ItemSplit)
        {
            return false;
        }
        var panel = WindowManager.Instance.Popup(WindowName.AWARD_PANEL, null).GetComponent<AwardPanel>();
        panel.Init(msg.DataList, LanguageManager.Instance.GetText("EquipSplitPanel.split_success"));
        return true;
    }

    protected override void Init()
    {
        base.Init();
        Refresh();
    }

    /// <summary>
    /// Each selected index is sent with a count of 1. The selection list never holds duplicates, so
    /// Add cannot hit an existing key.
    /// </summary>
    private void onSplitBtnClick()
    {
        Dictionary<int, int> indices2Counts = new Dictionary<int, int>();

        foreach (var index in mySplitPanel.mySelectedItemList)
        {
            indices2Counts.Add(index, 1);
        }

        // An empty selection shows a system message and sends nothing.
        if (indices2Counts.Count == 0)
        {
            BroadcastManager.Instance.SystemMsg(LanguageManager.Instance.GetText("EquipSplitPanel.materials_empty"));
            return;
        }

        // When the operation completes, the selection is cleared before RefreshItem rebuilds the
        // candidates, so no split index stays selected. The views then redraw.
        OperPlayerItemSplit.DoOperation(indices2Counts, (ec) =>
        {
            mySplitPanel.ClearSelectedItem();
            mySplitPanel.RefreshItem();
            Refresh();
            OnSplitEquip?.Invoke();
        });
    }

    public void Refresh()
    {
        // 选择数量显示
        mySelectedCountText.Format(mySplitPanel.mySelectedItemList.Count);

        // 清空当前 item
        UIUtils.DestroyActivedChildren(myItemSlot);

        foreach (var index in mySplitPanel.mySelectedItemList)
        {
            // Clicking any slot, whether filled or empty, opens the list panel.
            var obj = UIUtils.Instantiate(myItemPrefab, myItemSlot, false);
            obj.SetActive(true);
            obj.GetComponent<PlayerSubmitItem>().Init(index, 1);
            obj.GetComponent<Button>().onClick.AddListener(mySplitPanel.ShowListPanel);
        }
        // Pads up to myDefaultItemCount. If the selection already has that many items or more, no
        // empty slots are added.
        for (int i = mySplitPanel.mySelectedItemList.Count; i < myDefaultItemCount; ++i)
        {
            var obj = UIUtils.Instantiate(myItemPrefab, myItemSlot, false);
            obj.SetActive(true);
            obj.GetComponent<PlayerSubmitItem>().Init(0, 1);
            obj.GetComponent<Button>().onClick.AddListener(mySplitPanel.ShowListPanel);
        }

        // 按品阶刷选择状态
        var rank2SelectedCountDict = new Dictionary<int, int>();
        // Counts the selected items per rank so each count can be compared with that rank's total
        // candidates.
        foreach (var id in mySplitPanel.mySelectedItemList)
        {
            var itemData = MeManager.MainPlayer.GetItem(id);
            if (!rank2SelectedCountDict.ContainsKey(itemData.Info.Rank))
            {
                rank2SelectedCountDict.Add(itemData.Info.Rank, 1);
            }
            else
            {
                rank2SelectedCountDict[itemData.Info.Rank]++;
            }
        }
        
        // Ranks with no unworn equipment keep their button's previous state. Example: if rank 2
        // has 4 candidates, selecting all 4 gives All, selecting 1 gives Part, and selecting none
        // gives None.
        for (int i = 0; i < myQuickSelectedItems.Count; ++i)
        {
            if (mySplitPanel.myRank2IndexListDict.ContainsKey(i))
            {
                if (!rank2SelectedCountDict.TryGetValue(i, out int selectCount) || selectCount == 0)
                {
                    myQuickSelectedItems[i].Init(EquipSplitPanelDetailPanelQuickSelectItem.SelectedType.None);
                }
                else if (selectCount >= mySplitPanel.myRank2IndexListDict[i].Count)
                {
                    myQuickSelectedItems[i].Init(EquipSplitPanelDetailPanelQuickSelectItem.SelectedType.All);
                }
                else
                {
                    myQuickSelectedItems[i].Init(EquipSplitPanelDetailPanelQuickSelectItem.SelectedType.Part);
                }
            }
        }
    }
}
