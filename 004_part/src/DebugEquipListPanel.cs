/*
 * Debug picker listing every configured equipment the entity's profession can wear in the selected
 * slot. Init rebuilds the icons, using the owned item where the entity has one and the config
 * entry otherwise, and marks the current equipment. Clicking a different icon moves the marker and
 * re-inits the shared info panel, either with the owned item or with default values for an unowned
 * one.
 */
using Common;
using Config;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


// 设置装备 -- 装备列表面板
public class DebugEquipListPanel : MonoBehaviour
{
    public DebugEquipInfoPanel myInfoPanel;
    public InputField myLevelField;
    public Dropdown myUpgradeLevelDropdown;
    public List<InputField> myRefineLevelFields;
    public ItemIcon mySelectedIcon { get; set; }
    public GameObject mySelectedObj;

    public Transform myIconSlot;
    private List<ItemIcon> myIconList = new List<ItemIcon>();

    public EcEntity myEntity { get; set; }

    public void Init(EcEntity entity, ItemData curEquip)
    {
        // The selection is reset so that, if the current equipment isn't among the new icons, no
        // stale icon from a previous Init stays selected.
        mySelectedIcon = null;

        myEntity = entity;
        Profession profession = myEntity.GetComponent<CharacterComponent>().Profession;
        // The slot is taken from the current item, so the list only offers equipment for that same
        // slot.
        EquipPos equipPos = (curEquip.Info.PartInfo as EquipInfo).TypeInfo.EquipPos;

        // 移除图标
        foreach (ItemIcon icon in myIconList)
        {
            // Icons from the previous Init are destroyed so that switching slots does not pile
            // them up.
            GameObject.Destroy(icon.gameObject);
        }
        myIconList.Clear();

        // 创建图标
        ItemAgentComponent comp = myEntity.GetComponent<ItemAgentComponent>();
        EquipTypeInfoParser typeParser = ConfigManager.Instance.GetParser<EquipTypeInfoParser>();
        foreach (EquipInfo info in ConfigManager.Instance.GetParser<EquipInfoParser>().GetAll())
        {
            // Icons are created only for equipment that the profession may wear in this slot.
            if (typeParser.CanEquip(profession, info.ItemInfo.ItemType, equipPos) == ErrCode.EC_Success)
            {
                int classId = info.ClassId;
                // Owned items keep their own data, so selecting one later shows its real level and
                // refine levels.
                ItemData itemData = comp.FindItem(classId);
                ItemIcon icon;
                if (itemData != null)
                {
                    icon = ItemIconManager.Instance.Instantiate<ItemIconEquip>(itemData, myIconSlot, true)
                        .SetBottomCount(1);
                }
                else
                {
                    icon = ItemIconManager.Instance.Instantiate<ItemIconEquip>(info.ItemInfo, myIconSlot, true)
                        .SetBottomCount(1);
                }
                // All icons share one click handler, which tells them apart by reference.
                icon.SetClickListener(HandleOnIconClick);
                myIconList.Add(icon);

                // 设置选中
                if (classId == curEquip.Id)
                {
                    mySelectedIcon = icon;
                    // The marker is moved onto the icon at creation time, using the position the
                    // icon has at that moment.
                    mySelectedObj.transform.position = icon.transform.position;
                }
            }
        }
    }

    void HandleOnIconClick(ItemIcon icon)
    {
        // 检查已选中
        if (mySelectedIcon == icon)
        {
            // Clicking the selected icon again does nothing, so the info panel keeps any
            // unconfirmed edits.
            return;
        }

        // 切换选中
        mySelectedObj.transform.position = icon.transform.position;
        mySelectedIcon = icon;
        OnSelectionUpdated();
    }

    void OnSelectionUpdated()
    {
        // The owned item is looked up again on every click rather than cached from Init.
        int classId = mySelectedIcon.myInfo.ClassId;
        ItemData item = myEntity.GetComponent<ItemAgentComponent>().FindItem(classId);
        if (item != null)
        {
            myInfoPanel.Init(myEntity, item);
            return;
        }

        // 不存在
        int refinePropTypesCount = (mySelectedIcon.myInfo.PartInfo as EquipInfo).RefinePropTypes.Count;
        // An unowned item gets one refine level of 0 for each refine property type in its config,
        // so the info panel shows one slider per type.
        List<int> refineLevels = new List<int>(refinePropTypesCount);
        for (int i = 0; i < refinePropTypesCount; i++)
        {
            refineLevels.Add(0);
        }
        // Unowned equipment starts at level 1 and upgrade level 1.
        myInfoPanel.Init(myEntity, classId, 1, 1, refineLevels);
    }
}
