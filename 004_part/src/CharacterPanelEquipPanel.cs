/*
 * Equipment overview on the character screen. Each configured slot button shows what the player
 * wears there. Selecting an empty slot opens the change-equipment view, and selecting a filled one
 * shows the worn item in the shared detail panel, whose replace and level-up buttons pass that
 * item to the controller. On every enable, Refresh reinitialises the slots and, once the frame has
 * ended, picks a selection and fills the detail panel.
 */
using Config;
using System;
using System.Collections;
using System.Collections.Generic;
using Common;
using UnityEngine;
using UnityEngine.UI;


public class CharacterPanelEquipPanel : PlayerUIBase
{

    public UIToggleGroup myToggleGroup;
    public List<EquipInfo> myEquipInfoList;
    public CharacterPanelController myController;
    public CharacterPanelEquipDetailPanel myEquipDetailPanel;

    /// <summary>
    /// Pairs a slot button with the slot it shows and with the red dot that the detail panel
    /// mirrors for its replace button.
    /// </summary>
    [Serializable]
    public struct EquipInfo
    {
        public CharacterPanelEquipItem Item;
        public EquipPos EquipPos;
        public RedDotItemBase ReplaceRedDotItem;
    }

    void Awake()
    {

        myEquipDetailPanel.myReplaceBtn.onClick.AddListener(onReplaceBtnClick);
        myEquipDetailPanel.myLevelUpBtn.onClick.AddListener(onLevelUpBtnClick);


        foreach (var equipInfo in myEquipInfoList)
        {
            // Each lambda captures its own foreach variable, so a slot's handler always passes
            // that slot's info.
            equipInfo.Item.OnSelected += (obj) =>
            {
                Item_OnSelected(equipInfo);
            };
        }
    }

    void OnEnable()
    {
        Refresh();

    }

    protected override void OnDestroy()
    {
        base.OnDestroy();

        foreach (var equipInfo in myEquipInfoList)
        {
            equipInfo.Item.OnSelected -= (obj) =>
            {
                Item_OnSelected(equipInfo);
            };
        }
    }

    private void Item_OnSelected(EquipInfo info)
    {
        // Index 0 means nothing is worn in this slot, so the panel jumps straight to choosing an
        // item.
        if (info.Item.Index == 0)
        {
            myController.ChangeEquip(info.EquipPos, info.Item.Index);
            return;
        }

        myEquipDetailPanel.Init(info.Item.Index, info.ReplaceRedDotItem);
    }

    private void onLevelUpBtnClick()
    {
        // Uses the detail panel's EquipPos, which comes from the shown item's config.
        myController.UpgradeEquip(myEquipDetailPanel.EquipPos, myEquipDetailPanel.Index);
    }

    private void onReplaceBtnClick()
    {
        myController.ChangeEquip(myEquipDetailPanel.EquipPos, myEquipDetailPanel.Index);
    }


    public void Refresh()
    {
        foreach (var equipInfo in myEquipInfoList)
        {
            // TryGetValue leaves index at 0 for an unworn slot, and the later checks treat 0 as
            // empty.
            MeManager.MainPlayer.Equips.TryGetValue(equipInfo.EquipPos, out var index);
            equipInfo.Item.Init(equipInfo.EquipPos, index);
        }


        StartCoroutine(DelayRefresh());
    }

    private IEnumerator DelayRefresh()
    {
        // Runs after the frame ends, once every slot has been reinitialised.
        yield return new WaitForEndOfFrame();
        if (myToggleGroup.CurrentSelect != null)
        {
            // If the selection now points to an empty slot, it is cleared so that a filled slot
            // can be chosen below.
            if (myToggleGroup.CurrentSelect.GetComponent<CharacterPanelEquipItem>().Index <= 0)
            {
                myToggleGroup.myGroup.SetAllTogglesOff(true);
            }
        }


        foreach (var equipInfo in myEquipInfoList)
        {
            if (equipInfo.Item.Index == 0)
            {
                continue;
            }

            // With nothing selected, the first filled slot in list order is turned on.
            if (myToggleGroup.CurrentSelect == null)
            {
                equipInfo.Item.GetComponent<Toggle>().isOn = true;
            }

            if (equipInfo.Item.GetComponent<Toggle>().isOn)
            {
                myEquipDetailPanel.Init(equipInfo.Item.Index, equipInfo.ReplaceRedDotItem);
            }
        }

        if (myToggleGroup.CurrentSelect == null)
        {
            // -1 fails the index > 0 test in the detail panel, so the panel is hidden when no slot
            // is selected.
            myEquipDetailPanel.Init(-1, null);
        }
    }
}
