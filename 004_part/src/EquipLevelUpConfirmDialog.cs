/*
 * Dialog showing the icon of the item whose level-up is being confirmed; Init passes the item data
 * to that icon.
 */
using UnityEngine;

public class EquipLevelUpConfirmDialog : MonoBehaviour
{

    public ItemIconEquip EquipIcon;

    protected CSLeaker __leaker;

    void Awake()
    {
        __leaker = CSLeaker.Create(this);
    }

    public void Init(Common.ItemData itemData)
    {
        EquipIcon.Init(itemData, true);
    }
}
