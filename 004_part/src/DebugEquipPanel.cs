/*
 * Debug equipment screen for one entity. Init destroys the old slot icons and builds one per
 * position in myPosList from what the entity has equipped. It then selects the first icon, and any
 * selection re-inits both the info panel and the list panel with that slot's item.
 */
using System.Collections.Generic;
using Common;
using UnityEngine;
using UnityEngine.UI;


// 设置装备 -- 装备面板
public class DebugEquipPanel : MonoBehaviour
{
    public DebugEquipInfoPanel myInfoPanel;
    public DebugEquipListPanel myListPanel;
    public GameObject mySelectedObj;

    public Transform mySlot;
    /// <summary>
    /// The order here sets the icon order and decides which slot is selected by default.
    /// </summary>
    public List<EquipPos> myPosList = new List<EquipPos>
    {
        EquipPos.Weapon,
        EquipPos.Bell,
        EquipPos.Pot,
        EquipPos.Jade,
    };
    /// <summary>
    /// Holds the created slot icons so the next Init can destroy them.
    /// </summary>
    private List<ItemIcon> myIconList = new List<ItemIcon>();
    public ItemIcon mySelectedIcon { get; set; }

    public EcEntity myEntity { get; set; }

    // 初始化
    public void Init(EcEntity entity)
    {
        // 移除图标
        foreach (ItemIcon icon in myIconList)
        {
            GameObject.Destroy(icon.gameObject);
        }
        myIconList.Clear();

        // 创建图标
        myEntity = entity;
        EquipAgentComponent comp = myEntity.GetComponent<EquipAgentComponent>();
        foreach (EquipPos slot in myPosList)
        {
            ItemData data = comp.GetEquipItem(slot);
            // Icons are built from the equipped item data, and the list and info panels read the
            // slot and values from it.
            ItemIconEquip icon = ItemIconManager.Instance.Instantiate<ItemIconEquip>(data, mySlot, true)
                .SetBottomLevel();
            icon.SetClickListener(HandleOnEquipClick);
            myIconList.Add(icon);
        }

        // 默认选中第一个
        HandleOnEquipClick(myIconList[0]);
    }

    /// <summary>
    /// This runs for both clicks and the default selection, so both child panels always reflect the
    /// selected slot.
    /// </summary>
    void HandleOnEquipClick(ItemIcon icon)
    {
        mySelectedIcon = icon;
        mySelectedObj.transform.position = icon.gameObject.transform.position;

        myInfoPanel.Init(myEntity, icon.myItemData);
        myListPanel.Init(myEntity, icon.myItemData);
    }
}
