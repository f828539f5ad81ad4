/*
 * Draws one owned skill in the change-skill list and takes part in the new-item marks. Init shows
 * the icon and masks it unless it is the skill in the current slot. It shows a red dot when the
 * slot is empty and this skill sits in no slot of its kind. BeforeNewItemUpdate resets a flag,
 * OnNewItemUpdate sets it when an index matches this item, and AfterNewItemUpdate applies it to
 * the mark.
 */
using Common;
using Config;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class CharacterPanelSkillListPanelItem : PlayerUIBase, IItemNewMark, IPointerClickHandler
{
    public ItemIconSkill myIcon;
    public GameObject myNewMark;
    public GameObject myRedDot;

    public ItemData ItemData { get; private set; }
    ItemType SkillKind;
    private int Slot;
    private bool myShowNewMark;

    protected override void Start()
    {
        base.Start();
        ItemNewMarkManager.Instance.Register(this);
    }

    protected override void OnDestroy() {
        base.OnDestroy();
        if(ItemNewMarkManager.Instance!=null)
            ItemNewMarkManager.Instance.UnRegister(this);
    }

    public void Refresh()
    {
        myIcon.Init(ItemData, true);
    }

    public void Init(ItemType skillKind, int slot, ItemData itemData)
    {
        SkillKind = skillKind;
        Slot = slot;
        ItemData = itemData;
        myIcon.Init(itemData,true);
        int equipSkillIndex = MeManager.MainPlayer.GetSkill(skillKind, slot);
        // The mask is shown for every skill except the one currently in this slot.
        myIcon.SetEquipedMaskVisible(itemData.ItemIndex != equipSkillIndex);
        ItemNewMarkManager.Instance.TriggerUpdateAddition(this);
        bool hasEquiped = false;
        // Scans every slot of this kind; being equipped in any of them suppresses the red dot.
        for(int i=0;i<Formula.CalcPlayerSkillSlotsCount(skillKind);i++)
        {
            if(MeManager.MainPlayer.GetSkill(skillKind,i) == itemData.ItemIndex)
            {
                hasEquiped = true;
            }
        }
        myRedDot.SetActive((equipSkillIndex == 0) && (!hasEquiped));
    }

    public void BeforeNewItemUpdate()
    {
        myShowNewMark = false;
    }

    public void OnNewItemUpdate(int index, ItemInfo info)
    {
        // Once the flag is set, later calls in the same pass cannot clear it.
        if(myShowNewMark) return;
        if(ItemData.ItemIndex == index)
        {
            myShowNewMark = true;
        }
    }

    public void AfterNewItemUpdate()
    {
        myNewMark.SetActive(myShowNewMark);
    }

    public void OnPointerClick(UnityEngine.EventSystems.PointerEventData eventData)
    {
        // Clicking clears the new mark for this item.
        if(ItemData != null)
        {
            ItemNewMarkManager.Instance.RemoveNewItem(ItemData.ItemIndex);
        }
    }
}
