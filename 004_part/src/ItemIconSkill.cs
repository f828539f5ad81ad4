/*
 * Skill icon built on ItemIcon. It keeps the item's PartInfo as a SkillInfo, shows level text and
 * a rank frame from the skill parameters, and, when ShowEquipedIcon is set, marks whether the main
 * player has the skill in a slot. Active skills show the slot number; other skill types show an
 * image.
 */
using Common;
using UnityEngine;
using UnityEngine.UI;

public class ItemIconSkill : ItemIcon
{
    public GameObject myEquipedGo;
    public GameObject myEquipedImage;
    public Text myEquipedText;
    public GameObject myEquipedMask;
    public bool ShowEquipedIcon;

    private SkillInfo mySkillInfo;

    public override ItemIcon Init(ItemInfo info, bool showRedPoint = true)
    {
        // The base Init runs first, then the equipped marker is hidden; only the ItemData overload
        // can show it again.
        base.Init(info, showRedPoint);
        myEquipedGo.gameObject.SetActive(false);
        // as gives null when PartInfo is not a SkillInfo.
        mySkillInfo = info.PartInfo as SkillInfo;
        return this;
    }

    public override ItemIcon Init(ItemData data, bool showRedPoint = true)
    {
        // base.Init(ItemData) reaches this class's Init(ItemInfo) override, so the marker is
        // hidden and mySkillInfo is set before the lines below.
        base.Init(data, showRedPoint);
        mySkillInfo = data.Info.PartInfo as SkillInfo;
        if (ShowEquipedIcon)
        {
            ShowEquiped();
        }
        var info = data.GetParam<ItemParamSkill>();
        SetBottomLevel(info.Level);
        // The rank from the skill parameters replaces the frame that the base Init took from the
        // config rank.
        InitQualityImage(info.Rank);
        return this;
    }

    public ItemIconSkill SetBottomLevel()
    {
        var info = myItemData.GetParam<ItemParamSkill>();
        return SetBottomLevel(info.Level);
    }

    public ItemIconSkill SetBottomLevel(int level)
    {
        SetBottomText(string.Format("Lv{0}", level));
        return this;
    }

    private void ShowEquiped()
    {
        var player = MeManager.MainPlayer;

        // Finds the owned item of this skill's class, then scans that skill type's slot map for a
        // slot holding its index; with no match, slotIndex stays -1.
        int itemIndex = player.GetItemById(mySkillInfo.ClassId).ItemIndex;
        int slotIndex = -1;
        if (player.EquipedSkills.TryGetValue(mySkillInfo.ItemInfo.ItemType, out var skillSlot))
        {
            foreach (var kv in skillSlot)
            {
                if(kv.Value == itemIndex)
                {
                    slotIndex = kv.Key;
                }
            }
        }

        if (myEquipedGo != null)
        {
            myEquipedGo.SetActive(slotIndex != -1);
            if (slotIndex != -1)
            {
                if (mySkillInfo.ItemInfo.ItemType == ItemType.ActiveSkill)
                {
                    myEquipedImage.SetActive(false);
                    myEquipedText.gameObject.SetActive(true);
                    // Slot keys start at zero, so key 0 is shown as 1.
                    myEquipedText.text = (slotIndex + 1).ToString();
                }
                else
                {
                    myEquipedImage.SetActive(true);
                    myEquipedText.gameObject.SetActive(false);
                }
            }
        }
    }

    public void SetEquipedMaskVisible(bool value)
    {
        myEquipedMask.SetActive(value);
    }
}
