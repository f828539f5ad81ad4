/*
 * Displays one achievement row: its description, its reward icons, the condition styling used for
 * Daily achievements, and either a claim button or a done mark depending on the player's state for
 * it. Claiming sends the reward operation. When that completes, the owning panel rebuilds its
 * whole list, and a level-up dialog is offered because the reward may raise the level.
 */
using Common;
using UnityEngine;
using UnityEngine.UI;

public class AchievementPanelItem : PlayerUIBase
{
    public Text myTitleText;
    public Transform myRewardSlot;
    public Button myGetRewardBtn;
    public GameObject myFinishObj;
    AchievementPanel myPanel;

    AchievementInfo myAchievementInfo;

    void Awake()
    {
        // The listener is added once in Awake, while Init may run many times on the same row.
        myGetRewardBtn.onClick.AddListener(onGetRewardBtnClick);
    }

    public void Init(AchievementInfo achievementInfo, AchievementPanel panel)
    {
        myAchievementInfo = achievementInfo;
        myPanel = panel;
        myTitleText.text = achievementInfo.Desc;
        // Reward icons are cleared first so a reused row does not keep icons from an earlier
        // achievement.
        UIUtils.DestroyChildren(myRewardSlot);
        foreach (var pair in achievementInfo.Reward)
        {
            ItemIcon itemIcon = ItemIconManager.Instance.Instantiate(pair.Key, myRewardSlot, true);
            itemIcon.SetBottomCount(pair.Value).SetClickPopupInfoDialog();
        }
        bool isShowConditionColor = (achievementInfo.AchievementType == AchievementType.Daily);
        // ConditionObj and ConditionColor must sit on the same GameObject, or GetComponent returns
        // null and the call throws.
        GetComponent<ConditionObj>().SetValue(isShowConditionColor);
        GetComponent<ConditionColor>().SetValue(isShowConditionColor);

        // Claim button only when Completed; the done mark only when Received; Processing shows
        // neither.
        switch (achievementInfo.GetState(MeManager.MainPlayer))
        {
            case AchievementState.Processing:
                myGetRewardBtn.gameObject.SetActive(false);
                myFinishObj.SetActive(false);
                break;
            case AchievementState.Completed:
                myGetRewardBtn.gameObject.SetActive(true);
                myFinishObj.SetActive(false);
                break;
            case AchievementState.Received:
                myGetRewardBtn.gameObject.SetActive(false);
                myFinishObj.SetActive(true);
                break;
        }
    }

    private void onGetRewardBtnClick()
    {
        OperPlayerGetAchievementReward.DoOperation(myAchievementInfo.Id, () =>
        {
            // Refresh destroys and recreates every row, including this one, so no work on this row
            // should follow it.
            myPanel.Refresh();
            //可能升级
            LevelUpConfirmDialog.TryPopup();
        });
    }
}
