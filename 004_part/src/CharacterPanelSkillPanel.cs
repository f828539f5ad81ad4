/*
 * Shows the equipped-skill slots of the character panel and the detail of the selected slot.
 * Refresh runs on every enable and fills each slot item from the player's equipped skills. A
 * coroutine then waits for the end of the frame and fixes the selection so the detail panel
 * follows a filled slot. Choosing an empty slot or pressing replace calls the controller's
 * ChangeSkill; level-up calls UpgradeSkill.
 */
using System.Collections;
using System.Collections.Generic;
using Common;
using Config;
using UnityEngine;
using UnityEngine.UI;

public class CharacterPanelSkillPanel : PlayerUIBase
{
    public CharacterPanelController myController;
    public CharacterPanel myCharacterPanel;
    public UIToggleGroup myToggleGroup;
    /// <summary>
    /// Slot items in inspector order, each tagged with its skill kind. This order sets the slot
    /// numbers within a kind.
    /// </summary>
    public List<CharacterPanelSkillPanel.SkillInfo> mySkillInfoList;
    public CharacterPanelSkillDetailPanel mySkillDetailPanel;
    public List<ItemType> SkillKinds => GetComponent<ItemTypesToggle>().myTypes;

    private void Awake()
    {
        mySkillDetailPanel.myReplaceBtn.onClick.AddListener(onReplaceBtnClick);
        mySkillDetailPanel.myLevelUpBtn.onClick.AddListener(onLevelUpBtnClick);
        foreach (CharacterPanelSkillPanel.SkillInfo info in mySkillInfoList)
        {
            info.Item.OnSelected += Item_OnSelected;
        }
    }

    private void OnEnable() {
        Refresh();
    }

    protected override void OnDestroy() {
        base.OnDestroy();
        foreach (CharacterPanelSkillPanel.SkillInfo info in mySkillInfoList)
        {
            info.Item.OnSelected -= Item_OnSelected;
        }
    }

    private void Item_OnSelected(ItemType skillKind, int index, int slot)
    {
        // Index 0 is an empty slot, so there is no detail to show and the change view is asked for
        // instead.
        if(index == 0) {
            // Skill Replace Panel
            myController.ChangeSkill(skillKind, index, slot);
            return;
        }
        mySkillDetailPanel.Init(index, slot);
    }

    private void onLevelUpBtnClick()
    {
        myController.UpgradeSkill(mySkillDetailPanel.SkillKind, mySkillDetailPanel.Index, mySkillDetailPanel.Slot);
    }

    private void onReplaceBtnClick()
    {
        myController.ChangeSkill(mySkillDetailPanel.SkillKind, mySkillDetailPanel.Index, mySkillDetailPanel.Slot);
    }

    public void Refresh()
    {
        foreach (ItemType skillKind in SkillKinds)
        {
            // Slots are numbered per kind by their order in mySkillInfoList. Example: entries
            // A(X), B(Y), C(X) give A slot 0, C slot 1 and B slot 0.
            int slotIndex = -1;
            foreach (CharacterPanelSkillPanel.SkillInfo info in mySkillInfoList) {
                if (skillKind != info.SkillKind) continue;
                ++slotIndex;
                int skillIndex = MeManager.MainPlayer.GetSkill(skillKind, slotIndex);
                info.Item.Init(skillKind, skillIndex, slotIndex);
            }
        }
        // The selection is corrected in a coroutine at the end of the frame, not here.
        StartCoroutine(DelayRefresh());
    }
    
    /// <summary>
    /// 等一帧
    /// </summary>
    private IEnumerator DelayRefresh()
    {
        yield return new WaitForEndOfFrame();
        // A selected empty slot is cleared, so the detail panel never points at an empty slot.
        if(myToggleGroup.CurrentSelect != null && 
            myToggleGroup.CurrentSelect.GetComponent<CharacterPanelSkillItem>().Index <= 0)
        {
            myToggleGroup.myGroup.SetAllTogglesOff(true);
        }
        foreach (ItemType skillKind in SkillKinds)
        {
            int slotIndex = -1;
            foreach (CharacterPanelSkillPanel.SkillInfo info in mySkillInfoList) {
                if (skillKind != info.SkillKind) continue;
                ++slotIndex;
                // Empty slots are never selected automatically.
                if(info.Item.Index == 0) continue;
                // With nothing selected, the next filled slot is turned on. Its toggle event also
                // reaches Item_OnSelected.
                if(myToggleGroup.CurrentSelect == null)
                    info.Item.GetComponent<Toggle>().isOn = true;
                
                if(info.Item.GetComponent<Toggle>().isOn)
                {
                    mySkillDetailPanel.Init(info.Item.Index, slotIndex);
                }
            }
        }
        // No filled slot is selected, so an index of -1 hides the detail panel.
        if(myToggleGroup.CurrentSelect == null)
        {
            mySkillDetailPanel.Init(-1, 0);
        }
    }

    [System.Serializable]
    public struct SkillInfo {
        public CharacterPanelSkillItem Item;
        public ItemType SkillKind;
    }
}
