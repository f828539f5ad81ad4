/*
 * Per-row holder that keeps the ItemData it was initialised with and draws that item's equipment
 * icon.
 */
using Common;
using UnityEngine;

public class EquipSplitPanelListPanelItem : MonoBehaviour
{
    public ItemIconEquip myIcon;
    public ItemData myItemData;

    protected CSLeaker __leaker;

    private void Awake()
    {
        __leaker = CSLeaker.Create(this);
    }

    public void Init(ItemData itemData)
    {
        myItemData = itemData;
        myIcon.Init(itemData, true);
    }
}
