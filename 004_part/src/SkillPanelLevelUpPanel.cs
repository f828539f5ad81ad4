/*
 * Shows the level-up view for one skill: the exp needed for the next level, its cost in the
 * Const.GanwuId item, a comparison of current and next-level props, and the skill description.
 * When the level has reached the cap of the player's Jingjie, it shows a notice instead.
 * InitDetailPanel stores the skill and draws the view. A click checks the cached affordability and
 * sends the level-up operation; on success it plays the prop panel's effect and then redraws.
 */
using Common;
using System.Collections;
using System.Collections.Generic;
using Config;
using Config.Parser;
using UnityEngine;
using UnityEngine.UI;

public class SkillPanelLevelUpPanel : MonoBehaviour
{
    public SkillPanel mySkillPanel;
    public Text mySkillNameText;
    public Text mySkillLevelText;
    public Text mySkillExpText;
    public Slider mySkillExpSlider;
    public SkillPanelPropPanel myPropPanel;
    public Text mySkillDescText;
    public Text myCostGanwuText;
    public Button myLevelUpBtn;
    public GameObject myCanLevelUpGo;
    public GameObject myJingjieLimitGo;
    ItemData SkillItem;
    ItemParamSkill SkillParam;
    /// <summary>
    /// Cached by RefreshDetailPanel and not updated when the item count changes while the panel is
    /// open.
    /// </summary>
    bool CanLevelUp;
    /// <summary>
    /// Starts false and becomes true only when DelayRefresh finishes.
    /// </summary>
    private bool myRefreshed;
    protected CSLeaker __leaker;

    void Awake()
    {
        myLevelUpBtn.onClick.AddListener(OnLevelUpBtnClick);
        __leaker = CSLeaker.Create(this);
    }

    public void InitDetailPanel(ItemData skillItem, ItemParamSkill skillParam)
    {
        SkillItem = skillItem;
        SkillParam = skillParam;
        RefreshDetailPanel();
    }

    void RefreshDetailPanel()
    {
        mySkillNameText.text = Formula.GetItemName(SkillItem.Info.ClassId);
        mySkillLevelText.text = SkillParam.Level.ToString();
        var currentExp = 0;
        // The cost text and the affordability check both use the exp for the current level.
        var needExp = ConfigManager.Instance.GetParser<LevelExpParser>().GetLevelUpExp(LevelExpParser.PLAYER_SKILL_LEVEL_UP_ID, SkillParam.Level);
        var ganwuAmount = MeManager.MainPlayer.GetItemAmount(Const.GanwuId);
        mySkillExpText.text = $"{currentExp}/{needExp}";
        mySkillExpSlider.value = currentExp * 1f / needExp;
        myCostGanwuText.text = needExp.ToString();
        CanLevelUp = ganwuAmount >= needExp;
        // Compares the current level with level + 1 at the same rank.
        myPropPanel.Init(SkillItem.Id, SkillParam.Level, SkillParam.Rank, SkillParam.Level + 1, SkillParam.Rank);
        mySkillDescText.text = Formula.GetSkillFunctionDesc(SkillItem.Id, SkillParam.Level, SkillParam.Rank);
        var playerJingjieInfo = ConfigManager.Instance.GetParser<PlayerJingjieInfoParser>().Get(MeManager.MainPlayer.Jingjie);
        // At or above the limit, the level-up area is hidden and the notice names the next Jingjie
        // (Jingjie + 1).
        if (SkillParam.Level >= playerJingjieInfo.SkillLevelLimit)
        {
            myJingjieLimitGo.SetActive(true);
            myCanLevelUpGo.SetActive(false);
            myJingjieLimitGo.GetComponentInChildren<MultiLanguageText>().Format(LanguageManager.Instance.GetEnumName(MeManager.MainPlayer.Jingjie + 1));
        }
        else
        {
            myCanLevelUpGo.SetActive(true);
            myJingjieLimitGo.SetActive(false);
        }
    }

    void OnLevelUpBtnClick()
    {
        if (!CanLevelUp)
        {
            BroadcastManager.Instance.SystemMsg(LanguageManager.Instance.GetText("SkillPanel.GanwuNotEnough"));
            return;
        }

        // Redraws first whenever no DelayRefresh has completed since the last click, including the
        // first click, so the operation starts from the shown state.
        if (!myRefreshed)
        {
            RefreshDetailPanel();
        }
        OperPlayerSkillLevelUp.DoOperation(SkillItem.Info.ClassId, () => {
            // Stops any earlier DelayRefresh still waiting on its effect, so only the latest one
            // redraws.
            StopAllCoroutines();
            StartCoroutine(DelayRefresh());
        });
    }

    IEnumerator DelayRefresh() 
    {
        myRefreshed = false;
        // Rebuilds the centre item, with its quality read lazily from the skill's rank. It then
        // re-inits the props with instant set to false and waits on PlayEffect before the full
        // redraw.
        var param = SkillItem.GetParam<ItemParamSkill>();
        mySkillPanel.myCenterItem.Init(SkillItem.Info.ClassId, () => Formula.Rank2Quality(param.Rank));
        myPropPanel.Init(SkillItem.Id, SkillParam.Level, SkillParam.Rank, SkillParam.Level + 1, SkillParam.Rank, false);
        yield return myPropPanel.PlayEffect();
        RefreshDetailPanel();
        myRefreshed = true;
    }
}
