/*
 * Shows one equipped skill item: its icon, name, level, rank text, level-up experience,
 * properties, description, and the red-dot and new-mark markers for its kind and slot. Init takes
 * the player's item index and a slot. An index of 0 or below hides the whole panel and leaves the
 * previous SkillItem in place. The owning panels wire up the confirm, take-off, replace and
 * level-up buttons and read Index, SkillKind and Slot back when those buttons fire.
 */
using System;
using System.Collections.Generic;
using Common;
using Config;
using UnityEngine;
using UnityEngine.UI;

public class CharacterPanelSkillDetailPanel : PlayerUIBase
{
    public ItemIconSkill myIcon;
    public Text myName;
    public MultiLanguageText myLevel;
    public Text myQualityText;
    public Text myExpText;
    public Slider myExpSlider;
    public Text myDescText;
    public SkillPanelPropPanel myPropPanel;
    public Button myReplaceBtn;
    public Button myLevelUpBtn;
    public Button myConfirmBtn;
    public Button myTakeOffBtn;

    [Header("红点")]
    public SkillPanelRedDotItem myRedDotItem;
    public SkillPanelCanLevelUpRedDotItem myCanLevelUpRedDotItem;
    public SkillPanelCanRankUpRedDotItem myCanRankUpRedDotItem;
    public ItemTypesNewMark myNewMarkItem;
    
    [NonSerialized]
    public int Index;
    [NonSerialized]
    public ItemType SkillKind;
    [NonSerialized]
    public int Slot;
    [NonSerialized]
    public ItemData SkillItem;


    private void OnLevelUpBtnClick()
    {
        // Opens the skill window on its level-up tab and passes the skill's class id as the tab
        // parameter.
        WindowManager.Instance.Popup(WindowName.SKILL_PANEL, new SkillPanelSwitchData()
        {
            ToggleType = CommonTabPanelToggle.CommonTabPanelToggleType.LevelUp,
            Param = SkillItem.Id
        });
    }

    public void Init(int index, int slot)
    {
        Index = index;
        Slot = slot;
        gameObject.SetActive(index > 0);
        if(index <= 0) return;
        SkillItem = MeManager.MainPlayer.GetItem(index);
        // Here SkillKind comes from the item's own info; RefreshProp sets it again from the skill
        // config.
        SkillKind = SkillItem.Info.ItemType;
        RefreshProp();
    }

    private void RefreshProp()
    {
        var player = MeManager.MainPlayer;
        // The guard is repeated because the code below reads SkillItem, which is loaded only for a
        // positive index.
        if(Index <= 0) return;
        SkillInfo info = ConfigManager.Instance.GetParser<SkillInfoParser>().Get(SkillItem.Id);
        SkillKind = info.ItemInfo.ItemType;
        ItemParamSkill param = SkillItem.GetParam<ItemParamSkill>();
        myIcon.Init(SkillItem,true);
        // The name, level, rank and experience widgets are optional and skipped when unassigned.
        // The property panel, description and markers are not null-checked and must be assigned.
        if(myName != null) myName.text = Common.Formula.GetItemName(SkillItem.Id);
        if(myLevel != null) myLevel.Format(param.Level);
        if(myQualityText != null) myQualityText.text = Common.Formula.GetItemRankText(param.Rank);
        // The experience needed at the current level comes from the level-exp table under the
        // player-skill id.
        int maxExp = ConfigManager.Instance.GetParser<LevelExpParser>().GetLevelUpExp(LevelExpParser.PLAYER_SKILL_LEVEL_UP_ID, param.Level);
        if(myExpText != null) myExpText.text = $"{0}/{maxExp}";
        if(myExpSlider != null) myExpSlider.value = 0;

        myPropPanel.Init(SkillItem.Id, param.Level, param.Rank, true);
        myDescText.text = Common.Formula.GetSkillFunctionDesc(SkillItem.Id, param.Level, param.Rank);
        
        // The markers are keyed by kind and slot, not by item, so they follow whatever skill sits
        // in this slot.
        myRedDotItem.SetSkillKind(SkillKind, Slot);
        myCanLevelUpRedDotItem.SetSkillKind(SkillKind, Slot);
        myCanRankUpRedDotItem.SetSkillKind(SkillKind, Slot);

        myNewMarkItem.SetTypes(new List<ItemType>() {SkillKind});
    }
}
