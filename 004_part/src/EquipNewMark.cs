/*
 * Shows a "new" marker when any scanned item of one of myTypes has the same rank but a different
 * class from what the main player has equipped at that type's equip position. The update methods
 * run in a fixed order: BeforeNewItemUpdate resets the flag, OnNewItemUpdate is called per item
 * and may set it, and AfterNewItemUpdate applies it. The upgrade red dot's not-enough indicator
 * takes precedence over the marker. Registration with ItemNewMarkManager happens in Start and is
 * removed in OnDestroy.
 */
using Common;
using System.Collections.Generic;
using UnityEngine;
using Config;

public class EquipNewMark : MonoBehaviour, IItemNewMark
{
    public List<ItemType> myTypes = new List<ItemType>();
    public GameObject myNewObj;
    public EquipPanelCanUpgradeRedDotItem myUpgradeRedDotItem;

    bool showNew;

    protected CSLeaker __leaker;

    void Awake()
    {
        if (myUpgradeRedDotItem != null)
        {
            // Subscribed in Awake and removed in OnDestroy, so the marker is recomputed whenever
            // the red dot changes.
            myUpgradeRedDotItem.OnRedDotChanged += MyUpgradeRedDotItem_OnRedDotChanged;
        }

        __leaker = CSLeaker.Create(this);
    }

    void Start()
    {
        ItemNewMarkManager.Instance.Register(this);
    }

    void OnDestroy()
    {
        if (myUpgradeRedDotItem != null)
        {
            myUpgradeRedDotItem.OnRedDotChanged -= MyUpgradeRedDotItem_OnRedDotChanged;
        }

        if (ItemNewMarkManager.Instance != null)
        {
            ItemNewMarkManager.Instance.UnRegister(this);
        }
    }

    public void SetTypes(List<ItemType> types)
    {
        myTypes = types;
        // Asks the manager to run the check again for this mark, so the new type list takes
        // effect.
        ItemNewMarkManager.Instance.TriggerUpdateAddition(this);
    }

    public void BeforeNewItemUpdate()
    {
        showNew = false;
    }

    public void OnNewItemUpdate(int index, ItemInfo info)
    {
        // Once a matching item has been found, the remaining items in this pass are ignored.
        if (showNew)
        {
            return;
        }
        
        if (myTypes.Contains(info.ItemType))
        {
            var itemInfo = ConfigManager.Instance.GetParser<EquipInfoParser>().Get(info.ClassId);
            var typeInfo = ConfigManager.Instance.GetParser<EquipTypeInfoParser>().Get(info.ItemType);
            // Only positions that already hold an equipped item can set the marker; an empty
            // position never does.
            if (MeManager.MainPlayer.Equips.TryGetValue(typeInfo.EquipPos, out int oldEquipIndex))
            {
                var oldEquip = MeManager.MainPlayer.GetItem(oldEquipIndex);
                // Example: equipped rank 3 of class A plus an owned rank 3 item of class B sets
                // the marker; a rank 4 item, or another item of class A, does not.
                if (oldEquip.Info.Rank == info.Rank && oldEquip.Info.ClassId != info.ClassId)
                {
                    showNew = true;
                }
            }
        }
    }

    public void AfterNewItemUpdate()
    {
        Refresh();
    }

    void Refresh()
    {
        // While the not-enough red dot is active, it wins and the marker stays hidden.
        if (myUpgradeRedDotItem != null && myUpgradeRedDotItem.myItemNotEnoughRedDotObj.activeSelf)
        {
            myNewObj.SetActive(false);
        }
        else
        {
            myNewObj.SetActive(showNew);
        }
    }

    private void MyUpgradeRedDotItem_OnRedDotChanged(bool obj)
    {
        Refresh();
    }
}
