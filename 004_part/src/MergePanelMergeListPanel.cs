/*
 * Builds the merge product list once in Awake, with one row per merge config keyed by product id,
 * and filters it when the type tab group changes. Selecting a row asks the merge panel to show
 * that product's detail. On a filter change, rows outside the chosen types are unchecked and
 * hidden, and the visible rows are re-initialised and reordered so limited products go last and
 * mergeable ones go first. Closing the window turns every toggle off.
 */
using System.Collections.Generic;
using Common;
using Config;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class MergePanelMergeListPanel : PlayerUIBase, IWindowHandler
{
    public MergePanel myPanel;
    public UIToggleGroup myGroup;
    public Transform mySlot;
    public GameObject myItemPrefab;
    /// <summary>
    /// Keyed by ProductId. Add throws if two merge configs share a product id.
    /// </summary>
    Dictionary<int, GameObject> MergeItemDict = new Dictionary<int, GameObject>();


    void Awake()
    {
        myGroup.onToggleChanged += MyGroup_onToggleChanged;
        // 初始化每个itemPrefab
        InstantiateItems();
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        myGroup.onToggleChanged -= MyGroup_onToggleChanged;
    }

    void InstantiateItems()
    {
        ItemMergeInfo[] mergeInfos = ConfigManager.Instance.GetParser<ItemMergeInfoParser>().GetAll();

        UIUtils.DestroyActivedChildren(mySlot);
        foreach (var info in mergeInfos)
        {
            var obj = UIUtils.Instantiate(myItemPrefab, mySlot, false);
            MergeItemDict.Add(info.ProductId, obj);

            var toggle = obj.GetComponent<Toggle>();
            // The row for the merge panel's current item starts checked. This happens before the
            // listener is added, so it does not open the detail.
            if (myPanel.ItemId == info.ProductId)
            {
                toggle.isOn = true;
            }

            toggle.onValueChanged.AddListener((value) =>
            {
                // Only the switch-on event opens the detail; switching a row off does nothing
                // here.
                if (value)
                {
                    myPanel.ShowDetailPanel(info.ProductId,0);
                }
            });
        }
    }

    private void MyGroup_onToggleChanged(GameObject obj)
    {
        List<ItemType> selectTypes = obj.GetComponent<ItemTypesToggle>().myTypes;
        foreach (var itemData in MergeItemDict)
        {
            var info = ConfigManager.Instance.GetParser<ItemInfoParser>().Get(itemData.Key);
            // A type list containing ItemType.None shows every row.
            if (!selectTypes.Contains(ItemType.None) && !selectTypes.Contains(info.ItemType))
            {
                var toggle = itemData.Value.GetComponent<Toggle>();
                // Unchecking before hiding stops a hidden row from staying selected.
                toggle.isOn = false;
                itemData.Value.SetActive(false);
                continue;
            }
            itemData.Value.SetActive(true);

            if (myPanel.ItemId == itemData.Key)
            {
                itemData.Value.GetComponent<Toggle>().isOn = true;
            }
            itemData.Value.GetComponent<MergePanelMergeListItem>().Init(itemData.Key);

            bool isLock = ConfigManager.Instance.GetParser<FunctionLimitInfoParser>().IsLimit(MeManager.MainPlayer, FunctionType.ItemMerge, itemData.Key, 0);
            if (isLock)
            {
                // Locked rows move to the end and mergeable unlocked rows move to the front. Rows
                // that are neither keep their position.
                itemData.Value.transform.SetAsLastSibling();
            }
            else
            {
                if (ConfigManager.Instance.GetParser<ItemMergeInfoParser>().CalcCanMergeAmout(MeManager.MainPlayer, itemData.Key) > 0)
                {
                    itemData.Value.transform.SetAsFirstSibling();
                }
            }
        }
    }

    public void OnOpen(object data)
    {

    }

    public void OnClose()
    {
        // Passing true makes ToggleGroup send change callbacks. Each row's listener then receives
        // false and opens nothing, while the row items still recompute their status.
        mySlot.GetComponent<ToggleGroup>().SetAllTogglesOff(true);
    }
}
