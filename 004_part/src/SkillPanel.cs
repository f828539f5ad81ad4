/*
 * Hosts the skill upgrade window for one skill item, with level-up and rank-up tabs. Init loads
 * the item and its skill parameters, draws the center icon, points the red dots at the kind and
 * slot, and refreshes the detail panel at the end of the frame. Each tab switch and refresh
 * reloads the item by class id, so level and rank changes show up. It then activates that tab's
 * detail panel with the fresh data.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Common;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Payload for opening this window on a given tab; the skill detail panel passes the skill's class
/// id as Param.
/// </summary>
public class SkillPanelSwitchData
{
    public CommonTabPanelToggle.CommonTabPanelToggleType ToggleType;
    public object Param;
}

public class SkillPanel : MonoBehaviour
{
    public ItemIconQuality myCenterItem;
    public GameObject myGanwuObj;
    
    [NonSerialized]
    public ItemData SkillItem;

    private ItemParamSkill SkillParam;

    [Header("标签页")]
    public CommonTabPanel myTabPanel;
    public Toggle myLevelUpToggle;

    [Header("详情界面")]
    public SkillPanelLevelUpPanel LevelUpPanel;
    public SkillPanelRankUpPanel RankUpPanel;

    [Header("红点")]
    public SkillPanelCanLevelUpRedDotItem myCanLevelUpRedDotItem;
    public SkillPanelCanRankUpRedDotItem myCanRankUpRedDotItem;

    protected CSLeaker __leaker;

    private void Awake()
    {
        myTabPanel.myToggleGroup.onToggleChanged += MyToggleGroup_onToggleChanged;
        __leaker = CSLeaker.Create(this);
    }

    /// <summary>
    /// Selecting the level-up tab is delayed through a zero-interval tween sequence instead of
    /// being set inside OnEnable.
    /// </summary>
    private void OnEnable()
    {
        DOTween.Sequence().AppendInterval(0).AppendCallback(()=> {
            myLevelUpToggle.isOn = true;
        }).Play();
        myGanwuObj.SetActive(true);
    }

    private void OnDisable()
    {
        myGanwuObj.SetActive(false);
    }

    private void OnDestroy() {
        myTabPanel.myToggleGroup.onToggleChanged -= MyToggleGroup_onToggleChanged;
    }

    private void MyToggleGroup_onToggleChanged(GameObject obj)
    {
        RefreshDetailPanel();
    }

    public void Init(ItemType skillKind, int index, int slot)
    {
        SkillItem = MeManager.MainPlayer.GetItem(index);
        // Init needs an item at the index; the later refresh reuses that item's Id.
        SkillParam = SkillItem.GetParam<ItemParamSkill>();
        myCenterItem.Init(SkillItem.Id, ()=>Formula.Rank2Quality(SkillParam.Rank));
        myCanRankUpRedDotItem.SetSkillKind(skillKind, slot);
        myCanLevelUpRedDotItem.SetSkillKind(skillKind, slot);
        StartCoroutine(DelayRefresh());
    }

    /// <summary>
    /// 等一帧
    /// </summary>
    private IEnumerator DelayRefresh()
    {
        yield return new WaitForEndOfFrame();
        RefreshDetailPanel();
    }

    public void RefreshDetailPanel()
    {
        // Fetched again by class id each time, so level and rank reflect the latest player data.
        SkillItem = MeManager.MainPlayer.GetItemById(SkillItem.Id);
        SkillParam = SkillItem.GetParam<ItemParamSkill>();
        myCenterItem.Init(SkillItem.Info.ClassId, ()=>Formula.Rank2Quality(SkillParam.Rank));
        // Tab types other than these two leave both panels as they were.
        switch (myTabPanel.CurrentToggleType)
        {
            case CommonTabPanelToggle.CommonTabPanelToggleType.LevelUp:
                LevelUpPanel.gameObject.SetActive(true);
                RankUpPanel.gameObject.SetActive(false);
                LevelUpPanel.InitDetailPanel(SkillItem, SkillParam);
                break;
            case CommonTabPanelToggle.CommonTabPanelToggleType.RankUp:
                LevelUpPanel.gameObject.SetActive(false);
                RankUpPanel.gameObject.SetActive(true);
                RankUpPanel.InitDetailPanel(SkillItem, SkillParam);
                break;
        }
    }
}
