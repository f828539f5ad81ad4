/*
 * Rebuilds the icon in mySlot for one bag item and shows its count, except on skill and equipment
 * icons. It also gives the icon this object's Animator controller and points UIToggleAnimator at
 * it, so the toggle animates the icon itself.
 */
using Common;
using UnityEngine;

/// <summary>
/// 玩家图鉴物品
/// </summary>
public class PlayerBagPanelItem : MonoBehaviour
{
    public Transform mySlot;

    public void Init(ItemData itemData)
    {
        UIUtils.DestroyChildren(mySlot);
        var itemIcon = ItemIconManager.Instance.Instantiate(itemData, mySlot, true);
        var itemType = itemIcon.GetType();
        if (itemType != typeof(ItemIconSkill) && itemType != typeof(ItemIconEquip))
        {
            itemIcon.SetBottomCount();
        }
        itemIcon.gameObject.AddComponent<Animator>().runtimeAnimatorController = GetComponent<Animator>().runtimeAnimatorController;
        GetComponent<UIToggleAnimator>().Target = itemIcon.gameObject;
    }
}
