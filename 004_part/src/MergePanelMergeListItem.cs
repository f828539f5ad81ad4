/*
 * One row of the merge list: it shows an item's icon, name and type and plays an animator state
 * for the row's status. Init stores the product id and draws it. Every toggle change and every
 * Init recomputes the state.
 */
using Common;
using Config;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class MergePanelMergeListItem : PlayerUIBase
{
    public Text myNameText;
    public Text myTypeText;
    public GameObject myLockObj;

    ItemIcon ItemIcon;
    int ItemId;

    Animator Animator;

    void Awake()
    {
        Animator = GetComponent<Animator>();
        ItemIcon = GetComponent<ItemIcon>();

        GetComponent<Toggle>().onValueChanged.AddListener((value) =>
        {
            UpdateStatus();
        });
    }

    public void Init(int itemId)
    {
        ItemInfo itemInfo = ConfigManager.Instance.GetParser<ItemInfoParser>().Get(itemId);
        ItemId = itemId;
        ItemIcon.Init(itemId, true);
        myNameText.text = Formula.GetItemName(itemId);
        myTypeText.text = Formula.GetItemTypeText(itemInfo.ItemType);
        UpdateStatus();
    }

    /// <summary>
    /// Selected takes precedence. Otherwise Active needs a merge amount above zero and no function
    /// limit, and anything else plays Inactive. The lock marker follows the limit whether or not
    /// the row is selected.
    /// </summary>
    void UpdateStatus()
    {
        var isLock = ConfigManager.Instance.GetParser<FunctionLimitInfoParser>().IsLimit(MeManager.MainPlayer, FunctionType.ItemMerge, ItemId, 0);
        myLockObj.SetActive(isLock);
        if (GetComponent<Toggle>().isOn)
        {
            Animator.Play("Selected");
        }
        else if (ConfigManager.Instance.GetParser<ItemMergeInfoParser>().CalcCanMergeAmout(MeManager.MainPlayer, ItemId) > 0 && !isLock)
        {
            Animator.Play("Active");
        }
        else
        {
            Animator.Play("Inactive");
        }
    }
}
