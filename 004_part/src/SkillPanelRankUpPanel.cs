/*
 * Draws the rank-up view for one skill and runs the rank-up. RefreshDetailPanel fills in the name,
 * the rank texts, the piece cost and owned count, and a comparison of current and next-rank props.
 * It also caches the current rank, the next rank and whether the player can pay. At
 * Formula.MaxRank it disables the button, shows only the current props and hides myRankMaxHideGos.
 * A click checks the cached flag and sends the operation; on success it updates the centre item,
 * opens the confirm dialog and redraws.
 */
using Common;
using System.Collections.Generic;
using Config;
using Config.Parser;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows one skill's rank-up view. The cost is in fragments whose item id is the skill's ClassId
/// plus 2000. Formula.MaxRank is the top rank.
/// </summary>
public class SkillPanelRankUpPanel : MonoBehaviour
{
    public SkillPanel mySkillPanel;
    public Text mySkillNameText;
    public Text myRankText;
    public Text myNextRankText;
    public SkillPanelPropPanel myPropPanel;
    public Text mySkillDescText;
    public ItemIcon mySkillPiece;
    public Button myRankUpBtn;
    public List<GameObject> myRankMaxHideGos;

    ItemData SkillItem;
    ItemParamSkill SkillParam;
    /// <summary>
    /// Set only on the below-max path of RefreshDetailPanel.
    /// </summary>
    bool CanRankUp;
    /// <summary>
    /// CurrentRank and NextRank are cached for the confirm dialog and stay unchanged while the
    /// skill is at max rank.
    /// </summary>
    int CurrentRank;
    int NextRank;
    protected CSLeaker __leaker;

    void Awake()
    {
        myRankUpBtn.onClick.AddListener(OnRankUpBtnClick);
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
        myRankText.text = Formula.GetSkillRankText(SkillParam.Rank);

        if(SkillParam.Rank < Formula.MaxRank)
        {
            CurrentRank = SkillParam.Rank;
            // The next rank comes from Formula.CalcPlayerSkillNextRank, not from rank + 1.
            NextRank = Formula.CalcPlayerSkillNextRank(SkillParam.Rank);
            myNextRankText.text = Formula.GetSkillRankText(NextRank);

            // The cost is looked up by current rank, and pieces are counted under ClassId plus
            // SKILL_PIECE_OFFSET. CanRankUp holds when the owned count is at least the cost, for
            // example 20 of 20.
            var needItemCount = ConfigManager.Instance.GetParser<SkillRankInfoParser>().GetRankUpPiece(SkillParam.Rank);
            var haveItemCount = MeManager.MainPlayer.GetItemAmount(SkillItem.Info.ClassId + SkillInfoParser.SKILL_PIECE_OFFSET);
            mySkillPiece.Init(SkillItem.Info.ClassId + SkillInfoParser.SKILL_PIECE_OFFSET, true).SetBottomRequireCount(haveItemCount, needItemCount).SetClickPopupInfoDialog();
            CanRankUp = MeManager.MainPlayer.GetItemAmount(SkillItem.Info.ClassId + SkillInfoParser.SKILL_PIECE_OFFSET) >= needItemCount;
            myRankUpBtn.interactable = true;

            // Compares the same level at the current rank against the next rank.
            myPropPanel.Init(SkillItem.Id, SkillParam.Level, SkillParam.Rank, SkillParam.Level, NextRank);
        }
        else
        {
            myRankUpBtn.interactable = false;
            myPropPanel.Init(SkillItem.Id, SkillParam.Level, SkillParam.Rank);
        }

        mySkillDescText.text = Formula.GetSkillFunctionDesc(SkillItem.Id, SkillParam.Level, SkillParam.Rank);

        // These objects are shown only below max rank.
        foreach (var item in myRankMaxHideGos)
        {
            item.SetActive(SkillParam.Rank < Formula.MaxRank);
        }
    }

    void OnRankUpBtnClick()
    {
        if (!CanRankUp)
        {
            BroadcastManager.Instance.SystemMsg(LanguageManager.Instance.GetText("SkillPanel.SkillPieceNotEnough"));
            return;
        }

        OperPlayerSkillRankUp.DoOperation(SkillItem.Info.ClassId, () =>
        {
            var param = SkillItem.GetParam<ItemParamSkill>();
            mySkillPanel.myCenterItem.Init(SkillItem.Info.ClassId, () => Formula.Rank2Quality(param.Rank));
            var go = WindowManager.Instance.Popup(WindowName.SKILL_RANK_UP_CONFIRM_DIALOG, null);
            // Uses CurrentRank and NextRank cached before the operation, so the dialog shows the
            // step just taken. RefreshDetailPanel must run after this call, because it overwrites
            // both values.
            go.GetComponent<SkillRankUpConfirmDialog>().Init(SkillItem, SkillParam.Level, CurrentRank, SkillParam.Level, NextRank);
            RefreshDetailPanel();
        });
    }
}
