/*
 * One entry in the equipment choice list. It shows an item's icon, a red dot when the slot is
 * empty or the item outranks the one worn there, and a new-item mark handled by
 * ItemNewMarkManager. It registers with the manager in Start and unregisters when destroyed. The
 * three update methods work as a sequence: Before resets the flag, On sets it when a new item's
 * index matches, and After shows the result. Clicking the entry removes its item from the new
 * list.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using Common;


public class CharacterPanelEquipListPanelItem : PlayerUIBase, IItemNewMark, IPointerClickHandler
{
    public ItemIconEquip myIcon;
    public GameObject myNewMark;
    public GameObject myRedDotItem;
    EquipPos EquipPos;
    public ItemData ItemData;

    bool myShowNewMark = false;

    protected override void Start()
    {
        base.Start();
        ItemNewMarkManager.Instance.Register(this);
    }


    protected override void OnDestroy()
    {
        base.OnDestroy();
        // The manager instance is checked because it may be null when this entry is destroyed.
        if (ItemNewMarkManager.Instance != null)
        {
            ItemNewMarkManager.Instance.UnRegister(this);
        }
    }

    public void Init(ItemData itemData, EquipPos pos)
    {
        ItemData = itemData;
        EquipPos = pos;

        myIcon.Init(itemData, true);
        ItemNewMarkManager.Instance.TriggerUpdateAddition(this);

        var equiped = MeManager.MainPlayer.Equips.TryGetValue(pos, out var equipedIndex);
        if (equiped)
        {
            var equipedItem = MeManager.MainPlayer.GetItem(equipedIndex);
            // At equal rank no red dot appears, so the worn item never marks itself.
            if (equipedItem.Info.Rank < itemData.Info.Rank)
            {
                myRedDotItem.SetActive(true);
            }
            else
            {
                myRedDotItem.SetActive(false);
            }
        }
        else
        {
            myRedDotItem.SetActive(true);
        }

    }

    public void Refresh()
    {
        myIcon.Init(ItemData, true);
    }

    public void BeforeNewItemUpdate()
    {
        myShowNewMark = false;
    }

    public void OnNewItemUpdate(int index, ItemInfo info)
    {
        // Once the flag is set, later new items in the same pass are ignored.
        if (myShowNewMark)
        {
            return;
        }

        if (ItemData.ItemIndex == index)
        {
            myShowNewMark = true;
        }
    }

    public void AfterNewItemUpdate()
    {
        myNewMark.SetActive(myShowNewMark);
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (ItemData != null)
        {
            ItemNewMarkManager.Instance.RemoveNewItem(ItemData.ItemIndex);
        }
    }
}
