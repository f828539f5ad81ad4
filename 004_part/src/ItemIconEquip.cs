/*
 * Equipment icon that adds level text, a refine count and an equipped marker to ItemIcon. The
 * ItemInfo overload resets the refine count and the marker to hidden. The ItemData overload reads
 * the equip parameters and, when ShowEquipedIcon is set, checks whether the main player has this
 * item equipped.
 */
using Common;
using UnityEngine;
using UnityEngine.UI;

public class ItemIconEquip : ItemIcon
{
    public GameObject myEquipedGo;
    public bool ShowEquipedIcon;
    public Text myRefineText;

    public override ItemIcon Init(ItemInfo info, bool showRedPoint = true)
    {
        myEquipedGo.gameObject.SetActive(false);
        SetRefineLevel(0);
        return base.Init(info,showRedPoint);
    }

    public override ItemIcon Init(ItemData itemData, bool showRedPoint = true)
    {
        // base.Init(ItemData) calls the virtual Init(ItemInfo) override above, which resets the
        // refine text and the marker before the data sets them here.
        base.Init(itemData, showRedPoint);
        var param = itemData.GetParam<ItemParamEquip>();

        SetBottomLevel(param.Level);
        SetRefineLevel(param.GetRefineTimes());

        if (ShowEquipedIcon)
        {
            ShowEquiped();
        }

        return this;
    }

    public ItemIconEquip SetBottomLevel()
    {
        var param = myItemData.GetParam<ItemParamEquip>();
        return SetBottomLevel(param.Level);
    }

    public ItemIconEquip SetBottomLevel(int level)
    {
        SetBottomText(string.Format("Lv{0}", level));
        return this;
    }

    public void SetRefineLevel(int refineLevel)
    {
        // A refine level of zero hides the refine text.
        if (refineLevel == 0)
        {
            myRefineText.gameObject.SetActive(false);
            return;
        }
        myRefineText.gameObject.SetActive(true);
        myRefineText.text = refineLevel.ToString();
    }

    private void ShowEquiped()
    {
        var player = MeManager.MainPlayer;
        // An item counts as equipped when its index appears as any value in the player's Equips
        // map.
        bool isEquiped = player.Equips.ContainsValue(myItemData.ItemIndex);

        if (myEquipedGo != null)
        {
            myEquipedGo.SetActive(isEquiped);
        }
    }
}
