/*
 * Debug editor for one equipment item. Init loads the item's config and copies its level, upgrade
 * level and refine levels into properties, then redraws the view and rebinds the inputs. Editing
 * the level text recalculates the upgrade level, and moving a refine slider overwrites one refine
 * level; both then redraw. Confirm sends the current property values in a debug change-equipment
 * operation.
 */
using Common;
using Config;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


// 设置装备 -- 装备信息面板
public class DebugEquipInfoPanel : MonoBehaviour
{
    public InputField myLevelField;
    public List<DebugRefineLevelSlider> myRefineSliders;
    public Button myConfirmBtn;

    public ItemIconEquip myIcon;
    public Text myName;
    public Text myLevel;
    public Text myQualityText;
    public Transform myUpgradeSlot;
    public GameObject myStar;
    public GameObject myEmptyStar;
    public Text myDescText;
    public EquipPanelPropPanel myEquipPropPanel;

    /// <summary>
    /// These properties hold the edited values that Confirm sends; the inputs write to them.
    /// </summary>
    public EcEntity myEntity { get; set; }
    public int ClassId { get; set; }
    public int Level { get; set; }
    public int UpgradeLevel { get; set; }
    public List<int> RefineLevels { get; set; }


    private EquipInfo myEquipInfo;
    private ItemInfo myItemInfo;


    void Awake()
    {
        myConfirmBtn.onClick.AddListener(HandleConfirmClicked);
    }

    void HandleConfirmClicked()
    {
        // Only the values from the last Init and the edits since then are sent.
        OperPlayerDebugChangeEquip.DoOperation(myEntity.Id, ClassId, Level, UpgradeLevel, RefineLevels);
    }

    // 初始化
    public void Init(EcEntity entity, ItemData item)
    {
        var equipParam = item.GetParam<ItemParamEquip>();
        // The refine list from the item's equip param is stored by reference, so slider edits
        // change that list in place.
        Init(entity, item.Id, equipParam.Level, equipParam.UpgradeLevel, equipParam.RefineLevel);
    }

    // 初始化
    // classId -> EquipInfo
    public void Init(EcEntity entity, int classId, int level, int upgradeLevel, List<int> refineLevels)
    {
        myEntity = entity;
        ClassId = classId;
        Level = level;
        UpgradeLevel = upgradeLevel;
        RefineLevels = refineLevels;
        // The config is looked up by class id, and the item config is taken from it for name, rank
        // and icon.
        myEquipInfo = ConfigManager.Instance.GetParser<EquipInfoParser>().Get(ClassId);
        myItemInfo = myEquipInfo.ItemInfo;

        RefreshUI();
        // RefreshInputs must run after the refine levels are stored, because it sizes the sliders
        // from RefineLevels.
        RefreshInputs();
    }

    // 刷新输入框
    private void RefreshInputs()
    {
        // 等级
        myLevelField.onValueChanged.RemoveAllListeners();
        // The old listeners are removed first, so setting the text here does not run the handler
        // from an earlier Init.
        myLevelField.text = Level.ToString();
        myLevelField.onValueChanged.AddListener((string str) =>
        {
            // Text that fails to parse, such as an empty field, sets the level to 0.
            int.TryParse(str, out int level);
            Level = level;
            // The upgrade level is not edited directly; it follows from the typed level through
            // CalcUpgradeLevel.
            UpgradeLevel = CalcUpgradeLevel(level);

            RefreshUI();
        });


        // 精炼
        int maxLevel = Formula.GetPlayerEquipMaxRefineTimes(myItemInfo.Rank);
        for (int i = 0; i < myRefineSliders.Count; i++)
        {
            DebugRefineLevelSlider slider = myRefineSliders[i];
            // The handler is removed before it may be added again, so repeated Init calls do not
            // stack handlers.
            slider.OnRefineLevelUpdated -= Slider_OnRefineLevelUpdated;

            // Sliders beyond the number of refine levels are hidden, and slider i edits
            // RefineLevels[i].
            if (i < RefineLevels.Count)
            {
                slider.gameObject.SetActive(true);
                slider.Init(i, RefineLevels[i], maxLevel);
                slider.OnRefineLevelUpdated += Slider_OnRefineLevelUpdated;
            }
            else
            {
                slider.gameObject.SetActive(false);
            }
        }


    }

    void Slider_OnRefineLevelUpdated(int index, int level)
    {
        RefineLevels[index] = level;
        RefreshUI();
    }

    // 计算强化等级
    int CalcUpgradeLevel(int level)
    {
        // The loop returns the first upgrade id whose LevelLimit is above the level. Example:
        // limits of 10 for id 1 and 20 for id 2 give level 15 an upgrade level of 2. A missing id
        // ends the scan and returns the id before it.
        for (int i = 1; i <= 53; i++)
        {
            EquipUpgradeInfo upgradeInfo = ConfigManager.Instance.GetParser<EquipUpgradeInfoParser>().Get(i);
            if (upgradeInfo == null)
            {
                return i - 1;
            }
            if (upgradeInfo.LevelLimit > level)
            {
                return i;
            }
        }
        return 1;
    }

    // 刷新UI
    private void RefreshUI()
    {
        // 图标
        myIcon.Init(myItemInfo, true);
        // 名称
        if (myName != null)
        {
            myName.text = myItemInfo.Name;
        }
        // 等级
        if (myLevel != null)
        {
            // The label shows the level against the limit of the current upgrade level, for
            // example "15/20".
            int levelLimit = ConfigManager.Instance.GetParser<EquipUpgradeInfoParser>().Get(UpgradeLevel).LevelLimit;
            myLevel.text = string.Format("{0}/{1}", Level, levelLimit);
        }
        // 品质
        if (myQualityText != null)
        {
            myQualityText.text = Formula.GetItemRankText(myEquipInfo.ItemInfo.Rank);
        }
        // 强化槽位
        if (myUpgradeSlot != null)
        {
            // Stars from the previous redraw are removed first, or each refresh would append more.
            UIUtils.DestroyActivedChildren(myUpgradeSlot);
            // 已强化
            for (int i = 1; i < UpgradeLevel; i++)
            {
                GameObject go = UIUtils.Instantiate(myStar, myUpgradeSlot, false);
                go.SetActive(true);
            }
            // 未强化
            for (int i = UpgradeLevel; i < Formula.PlayerEquipMaxUpgradeLevel; i++)
            {
                GameObject go = UIUtils.Instantiate(myEmptyStar, myUpgradeSlot, false);
                go.SetActive(true);
            }


        }
        // 装备属性
        myEquipPropPanel.Init(myEquipInfo, Level, UpgradeLevel, RefineLevels, true);
    }
}
