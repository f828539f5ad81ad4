/*
 * Routes player award messages to popup windows. While this component lives, HandleAward is
 * registered with AwardManager, and each message's source operation picks a list panel, a single
 * award panel, or neither.
 */
using System.Collections.Generic;
using Common;
using Config;
using Config.Parser;

public class DefAwardHandler : UnityEngine.MonoBehaviour
{
    /// <summary>
    /// Sources shown in the multi-entry AwardListPanel; this list is checked before AwardOperates,
    /// so a source listed in both would get the list panel.
    /// </summary>
    static List<SourceOperate> AwardListOperates = new List<SourceOperate>()
    {
        SourceOperate.RewardGainMsg,
        SourceOperate.WorldProgress,
        SourceOperate.Achievement,
        SourceOperate.MapMeritAward,
        SourceOperate.GmGive,
        SourceOperate.QuestionAnswer
    };
    static List<SourceOperate> AwardOperates = new List<SourceOperate>()
    {
        SourceOperate.PlayerOrdinaryGift,
    };

    private void Start() {
        AwardManager.Instance.RegisterHandler(HandleAward);
    }

    /// <summary>
    /// Removing the same method group works because delegates to the same method on the same
    /// instance compare equal.
    /// </summary>
    private void OnDestroy() {
        AwardManager.Instance.RemoveHandler(HandleAward);
    }

    private bool HandleAward(PlayerAwardMsg msg) {
        if (AwardListOperates.Contains(msg.SourceData.SourceOperate)) {
            var win = WindowManager.Instance.Popup(WindowName.AWARD_LIST_PANEL).GetComponent<AwardListPanel>();
            win.Init(msg);
            return true;
        }
        if (AwardOperates.Contains(msg.SourceData.SourceOperate)) {
            var win = WindowManager.Instance.Popup(WindowName.AWARD_PANEL).GetComponent<AwardPanel>();
            win.Init(msg);
            return true;
        }
        // Any other source opens no window and reports false.
        return false;
    }

}
