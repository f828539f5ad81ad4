/*
 * Upgrade screen for one equipped item. Init loads the item at the given index and its equip
 * params, sets the centre icon and the slot red dots, and refreshes the detail area once the frame
 * has ended. Tab changes refresh it again. The Upgrade tab shows the level-up panel until the item
 * reaches its tier's level cap and the upgrade panel after that, and the Refine tab shows the
 * refine panel. OnEnable selects the Upgrade tab each time.
 */
using Common;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;


public class EquipPanel : PlayerUIBase
{
    public ItemIconQuality myCenterItem;

    [Header("标签页")]
    public CommonTabPanel myTabPanel;
    public Toggle myUpgradeToggle;

    [Header("详情界面")]
    public GameObject myDetailPanel;
    public EquipPanelLevelUpPanel myLevelUpPanel;
    public EquipPanelUpgradePanel myUpgradePanel;
    public EquipPanelRefinePanel myRefinePanel;

    [Header("红点")]
    public EquipPanelCanLevelUpRedDotItem myCanLevelUpRedDot;
    public EquipPanelCanUpgradeRedDotItem myCanUpgradeRedDot;
    public EquipPanelCanRefineRedDotItem myCanRefineRedDot;


    public ItemData EquipItem
    {
        get;
        private set;
    }

    public ItemParamEquip EquipParam
    {
        get;
        private set;
    }

    void Awake()
    {
        myTabPanel.myToggleGroup.onToggleChanged += MyToggleGroup_onToggleChanged;
    }


    void OnEnable()
    {
        // The zero-interval sequence runs the toggle change in DOTween's update rather than inside
        // OnEnable itself.
        DOTween.Sequence().AppendInterval(0).AppendCallback(() =>
        {
            myUpgradeToggle.isOn = true;
        }).Play();
    }


    protected override void OnDestroy()
    {
        base.OnDestroy();
        myTabPanel.myToggleGroup.onToggleChanged -= MyToggleGroup_onToggleChanged;
    }

    private void MyToggleGroup_onToggleChanged(GameObject obj)
    {
        RefreshDetailPanel();
    }

    public void Init(EquipPos pos, int index)
    {
        // The index must refer to an item the player holds, because its result is used directly.
        EquipItem = MeManager.MainPlayer.GetItem(index);
        EquipParam = EquipItem.GetParam<ItemParamEquip>();
        myCenterItem.Init(EquipItem.Info.ClassId);

        myCanLevelUpRedDot.SetEquipPos(pos);
        myCanUpgradeRedDot.SetEquipPos(pos);
        myCanRefineRedDot.SetEquipPos(pos);

        StartCoroutine(DelayRefresh());
    }

    private System.Collections.IEnumerator DelayRefresh()
    {
        yield return new WaitForEndOfFrame();
        RefreshDetailPanel();
    }

    public void RefreshDetailPanel()
    {
        // All three are hidden first so that only the chosen one stays visible; any other tab
        // leaves all three hidden.
        myLevelUpPanel.gameObject.SetActive(false);
        myUpgradePanel.gameObject.SetActive(false);
        myRefinePanel.gameObject.SetActive(false);

        switch (myTabPanel.CurrentToggleType)
        {
            case CommonTabPanelToggle.CommonTabPanelToggleType.Upgrade:
                var levelLimit = Config.ConfigManager.Instance.GetParser<Common.EquipUpgradeInfoParser>().Get(EquipParam.UpgradeLevel).LevelLimit;
                // For example, with a cap of 20, level 19 shows the level-up panel and level 20
                // shows the upgrade panel.
                if (EquipParam.Level < levelLimit)
                {
                    myLevelUpPanel.RefreshDetailPanel(EquipItem, EquipParam);
                    myLevelUpPanel.gameObject.SetActive(true);
                }
                else
                {
                    myUpgradePanel.RefreshDetailPanel(EquipItem, EquipParam);
                    myUpgradePanel.gameObject.SetActive(true);

                }
                break;
            case CommonTabPanelToggle.CommonTabPanelToggleType.Refine:
                myRefinePanel.gameObject.SetActive(true);
                myRefinePanel.RefreshDetailPanel(EquipItem, EquipParam);
                break;
            default:
                break;
        }
    }
}
