/*
 * Shows one inventory item in detail: icon, name, level against its cap, rank text, experience
 * bar, upgrade stars and property list, plus red dots and a new-mark for its slot. Init takes the
 * item index, and an index of 0 or below hides the panel. RefreshProp reads the item and its
 * equipment config and sets EquipPos from that config, and the red-dot setup then uses it, so
 * EquipPos follows the shown item rather than the caller. The four buttons are exposed for owning
 * panels to wire.
 */
using Config;
using DG.Tweening;
using System;
using Common;
using UnityEngine;
using UnityEngine.UI;

public class CharacterPanelEquipDetailPanel : PlayerUIBase
{
    public ItemIconEquip myIcon;
    public Text myName;
    public MultiLanguageText myLevel;
    public Text myQualityText;
    public Text myExpText;
    public Slider myExpSlider;
    public Transform myUpgradeSlot;
    public GameObject myStar;
    public GameObject myEmptyStar;
    public Text myDescText;
    public EquipPanelPropPanel myEquipPropPanel;


    public Button myReplaceBtn;
    public Button myLevelUpBtn;


    public Button myConfirmBtn;
    public Button myTakeOffBtn;

    [Header("红点")]
    public RedDotMirrorItem myReplaceRedDotItem;
    public EquipPanelCanUpgradeRedDotItem myCanUpgradeRedDotItem;
    public EquipPanelCanRefineRedDotItem myCanRefineRedDotItem;
    public EquipPanelCanLevelUpRedDotItem myLevelUpMarkRedDotItem;

    public EquipNewMark myNewMarkItem;


    /// <summary>
    /// Both are set at runtime by Init: Index as passed in, and EquipPos from the item's config.
    /// </summary>
    [NonSerialized]
    public EquipPos EquipPos;
    [NonSerialized]
    public int Index;

    public void Init(int index, RedDotItemBase replaceRedDot = null)
    {
        Index = index;
        gameObject.SetActive(index > 0);

        if (index > 0)
        {
            RefreshProp(index);
        }
        // Called on every Init, with null when the caller passes no red dot.
        myReplaceRedDotItem.SetMirror(replaceRedDot);

        if (index > 0)
        {
            // Must run after RefreshProp, which assigned EquipPos for this item.
            myNewMarkItem.SetTypes(ConfigManager.Instance.GetParser<EquipTypeInfoParser>().GetCanEquipEquipTypes(EquipPos));

            myLevelUpMarkRedDotItem.SetEquipPos(EquipPos);
            myCanUpgradeRedDotItem.SetEquipPos(EquipPos);
            myCanRefineRedDotItem.SetEquipPos(EquipPos);
        }

    }

    private void RefreshProp(int index)
    {
        var itemData = MeManager.MainPlayer.GetItem(index);
        var config = ConfigManager.Instance.GetParser<EquipInfoParser>().Get(itemData.Id);
        EquipPos = config.TypeInfo.EquipPos;

        var param = itemData.GetParam<ItemParamEquip>();

        myIcon.Init(itemData, true);

        if (myName != null)
        {
            myName.text = itemData.Info.Name;
        }

        if (myLevel != null)
        {
            // The level cap comes from the item's upgrade tier. For example, level 15 with a limit
            // of 20 is formatted with 15 and 20.
            var levelLimit = ConfigManager.Instance.GetParser<EquipUpgradeInfoParser>().Get(param.UpgradeLevel).LevelLimit;
            myLevel.Format(param.Level, levelLimit);
        }

        if (myQualityText != null)
        {
            myQualityText.text = Formula.GetItemRankText(config.ItemInfo.Rank);
        }

        var maxExp = ConfigManager.Instance.GetParser<LevelExpParser>().GetLevelUpExp(LevelExpParser.PLAYER_EQUIP_LEVEL_UP_ID, param.Level);
        if (myExpText != null)
        {
            myExpText.text = string.Format("{0}/{1}", param.Exp, maxExp);
        }

        if (myExpSlider != null)
        {
            // Multiplying by 1f avoids integer division: 30 exp of 120 gives 0.25 instead of 0.
            myExpSlider.value = param.Exp * 1f / maxExp;
        }

        if (myUpgradeSlot != null)
        {
            // Previous stars are removed first. UpgradeLevel 1 shows a single empty star, while
            // level 3 loops for i = 1 and 2, giving two filled stars, so the filled count is
            // UpgradeLevel minus one.
            myUpgradeSlot.DestroyActivedChildren();
            if (param.UpgradeLevel == 1)
            {
                myEmptyStar.Instantiate(myUpgradeSlot, false).SetActive(true);
            }
            else
            {
                for (int i = 1; i < param.UpgradeLevel; i++)
                {
                    myStar.Instantiate(myUpgradeSlot, false).SetActive(true);
                }
            }
        }

       
        myEquipPropPanel.Init(config, param.Level, param.UpgradeLevel, param.RefineLevel, true);
    }


}
