/*
 * Lets the player choose which owned skill goes into one slot of one skill kind. Init stores the
 * kind, the item index now in the slot (0 when empty) and the slot, then fills the list panel, the
 * detail panel and the center icon. Selecting a list entry redraws the center icon and the detail
 * panel and swaps the confirm and take-off buttons. Confirm equips the selected skill and take-off
 * empties the slot; on success both return through the controller. Skill updates from the player
 * refresh the list entry of the skill that left the slot.
 */
using System;
using Common;
using Config;
using UnityEngine;
using UnityEngine.UI;

public class CharacterPanelChangeSkillPanel : PlayerUIBase 
{
    public CharacterPanelController myController;
    public ItemIconQuality myCenterItem;
    public CharacterPanelSkillDetailPanel mySkillDetailPanel;
    public CharacterPanelSkillListPanel mySkillListPanel;
    public int Index
    {
        get;
        private set;
    }
    public ItemType SkillKind
    {
        get;
        private set;
    }
    public int Slot
    {
        get;
        private set;
    }

    private void Awake()
    {
        mySkillListPanel.myToggleGroup.onToggleChanged+=MyToggleGroup_onToggleChanged;
        mySkillDetailPanel.myConfirmBtn.onClick.AddListener(onConfirmBtnClick);
        mySkillDetailPanel.myTakeOffBtn.onClick.AddListener(onTakeOffBtnClick);
        // Removed again in OnDestroy, so the player does not keep calling into a destroyed panel.
        MeManager.MainPlayer.OnSkillUpdate += OnSkillUpdate;
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        mySkillListPanel.myToggleGroup.onToggleChanged-=MyToggleGroup_onToggleChanged;
        MeManager.MainPlayer.OnSkillUpdate -= OnSkillUpdate;
    }

    private void MyToggleGroup_onToggleChanged(GameObject obj)
    {
        var item = obj.GetComponent<CharacterPanelSkillListPanelItem>().ItemData;
        var param = item.GetParam<ItemParamSkill>();
        myCenterItem.Init(item.Id, ()=>Formula.Rank2Quality(param.Rank));
        mySkillDetailPanel.Init(item.ItemIndex, Slot);
        // Exactly one of the two buttons is shown: take-off for the entry already in this slot,
        // confirm for every other entry.
        mySkillDetailPanel.myTakeOffBtn.gameObject.SetActive(item.ItemIndex == Index);
        mySkillDetailPanel.myConfirmBtn.gameObject.SetActive(!(item.ItemIndex == Index));
        mySkillDetailPanel.myConfirmBtn.GetComponent<ConditionObj>().SetValue(Index == 0);
    }

    public void Init(ItemType skillKind, int index, int slot)
    {
        SkillKind = skillKind;
        Index = index;
        Slot = slot;
        mySkillListPanel.Init(skillKind, index, slot);
        mySkillDetailPanel.Init(index, slot);
        var item = MeManager.MainPlayer.GetItem(index);
        // When no item exists at the index the slot is empty, and icon id 0 is drawn.
        int id = item == null ? 0 : item.Id;
        myCenterItem.Init(id);
        myCenterItem.GetComponent<ItemTypeObj>().Init(skillKind);
    }

    private void onConfirmBtnClick()
    {
        var item = mySkillListPanel.myToggleGroup.CurrentSelect.GetComponent<CharacterPanelSkillListPanelItem>();
        OperPlayerEquipSkill.DoOperation(SkillKind, Slot, item.ItemData.ItemIndex, () =>
        {
            myController.MyBackBtn_OnBack();
        });
    }

    private void onTakeOffBtnClick()
    {
        var item = mySkillListPanel.myToggleGroup.CurrentSelect.GetComponent<CharacterPanelSkillListPanelItem>();
        OperPlayerTakeOffSkill.DoOperation(SkillKind, Slot, () =>
        {
            myController.MyBackBtn_OnBack();
        });
    }

    private void OnSkillUpdate(ItemType skillKind, int slot, int fromIndex, int toIndex)
    {
        // Index 0 means the slot was empty before, so there is no list entry to refresh. Otherwise
        // myItemDict must hold fromIndex, or the indexer throws.
        if(fromIndex == 0) return;
        mySkillListPanel.myItemDict[fromIndex].GetComponent<CharacterPanelSkillListPanelItem>().Refresh();
    }
}
