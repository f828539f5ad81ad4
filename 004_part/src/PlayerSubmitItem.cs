/*
 * Shows one slot for an item the main player holds, looked up by index. Init fetches the item,
 * draws its icon through SetItem when it is found, and switches the empty and non-empty object
 * lists by the index itself, treating any index above zero as filled. SetItem picks the icon kind
 * from the item type.
 */
using System.Collections.Generic;
using Common;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Button))]
public class PlayerSubmitItem : MonoBehaviour
{
    public List<GameObject> myNonEmptyGos;
    public List<GameObject> myEmptyGos;

    public Transform mySlot;

    protected int Index;
    protected ItemData Item;
    
    private void Awake()
    {
    }

    public virtual void Init(int index, int count = 1)
    {
        Index = index;
        Item = MeManager.MainPlayer.GetItem(Index);

        if (Item != null)
        {
            SetItem(Item, count);
        }

        if (myNonEmptyGos != null)
        {
            foreach (var go in myNonEmptyGos)
            {
                // Visibility follows the index rather than the looked-up item, e.g. index 0 shows
                // the empty objects.
                go.SetActive(index > 0);
            }
        }

        if (myEmptyGos != null)
        {
            foreach (var go in myEmptyGos)
            {
                go.SetActive(index <= 0);
            }
        }
    }

    public virtual void SetItem(ItemData item, int count = 1)
    {
        if (mySlot != null)
        {
            UIUtils.DestroyChildren(mySlot);
            // Skill types get skill icons and the four equipment types get equipment icons; every
            // other type gets a plain icon with the submit count.
            switch (item.Info.ItemType)
            {
                case ItemType.ActiveSkill:
                case ItemType.PassiveSkill:
                case ItemType.MainSkill:
                    ItemIconManager.Instance.Instantiate<ItemIconSkill>(item, mySlot);
                    break;
                case ItemType.Sword:
                case ItemType.Bell:
                case ItemType.Pot:
                case ItemType.Jade:
                    ItemIconManager.Instance.Instantiate<ItemIconEquip>(item, mySlot);
                    break;
                default:
                    ItemIconManager.Instance.Instantiate(item, mySlot).SetBottomSubmitCount(count);
                    break;
            }
        }
    }
}
