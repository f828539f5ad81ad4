/*
 * Confirms merging skill pieces into a skill. Init looks up how many pieces the skill's rank
 * needs, then shows the piece icon with the owned and needed counts and the skill icon at level 1.
 * Pressing merge rechecks the pieces, sends the merge, and closes the dialog when the merge
 * answers. While the dialog exists, its award handler shows skill-merge awards in an award panel.
 */
using System;
using Common;
using Config;
using UnityEngine;
using UnityEngine.UI;

public class SkillMergeConfirmDialog : MonoBehaviour 
{
    public Button myMergeBtn;
    public ItemIconSkillPiece SkillPiece;
    public ItemIconSkill SkillIcon;

    private int SkillId;
    private int NeedPiece;
    private event Action OnMergeSuccess;

    private void Awake()
    {
        myMergeBtn.onClick.AddListener(OnMergeBtnClick);
        AwardManager.Instance.RegisterHandler(HandleAward);
    }

    private void OnDestroy() {
        AwardManager.Instance.RemoveHandler(HandleAward);
    }

    public void Init(int skillId, Action onMergeSuccess = null)
    {
        SkillId = skillId;
        var skillRank = ConfigManager.Instance.GetParser<ItemInfoParser>().Get(skillId).Rank;
        var skillUpgradeInfo = ConfigManager.Instance.GetParser<SkillRankInfoParser>().Get(skillRank);
        NeedPiece = skillUpgradeInfo.Piece;
        OnMergeSuccess += onMergeSuccess;
        // The piece item id is the skill id plus SKILL_PIECE_OFFSET.
        var currentCount = MeManager.MainPlayer.GetItemAmount(skillId + SkillInfoParser.SKILL_PIECE_OFFSET);
        SkillPiece.Init(skillId + SkillInfoParser.SKILL_PIECE_OFFSET, false).SetBottomRequireCount(currentCount, NeedPiece);
        SkillIcon.Init(skillId, true);
        SkillIcon.SetBottomLevel(1);
    }

    private bool HandleAward(PlayerAwardMsg msg)
    {
        // Returns false for awards from any other source, and true once a merge award is shown.
        if(msg.SourceData.SourceOperate != SourceOperate.SkillMerge) return false;
        var panel = WindowManager.Instance.Popup(WindowName.AWARD_PANEL);
        panel.GetComponent<AwardPanel>().Init(msg);
        return true;
    }

    private void OnMergeBtnClick()
    {
        // Checked locally, so a short count shows a message instead of sending the merge.
        if (MeManager.MainPlayer.GetItemAmount(SkillId + SkillInfoParser.SKILL_PIECE_OFFSET) < NeedPiece)
        {
            BroadcastManager.Instance.SystemMsg("材料不足");
            return;
        }
        OperPlayerSkillMerge.DoOperation(SkillId, (ec) => {
            // The dialog closes on any result; the success callback runs only for error code 0.
            WindowManager.Instance.Close(gameObject);
            if(ec == 0) OnMergeSuccess?.Invoke();
            
        });
    }
}
