/*
 * Shows a stage's action power cost, level and first-clear awards, and sends the stage operation
 * for sub-state 0 when its button is clicked. Init destroys the previous award icons and rebuilds
 * them, so calling it again does not duplicate them.
 */
using Common;
using Config;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class StageStageUI : StageUI
{
    public Text myActionPowerText;

    public Button myBattleBtn;

    public Transform myAwardSlot;

    public GameObject myActionPowerObj;

    public MultiLanguageText myLevelText;

    private MyStageBehStage myStageStage;

    private List<ItemIcon> myAwardList = new List<ItemIcon>();

    private void Awake()
    {
        myBattleBtn.onClick.AddListener(HandleBattleBtnClicked);
    }
    public override void Init(MyWorldStage stage)
    {
        myStageStage = stage.GetComponent<MyStageBehStage>();
        // Uses sub-state 0 of the current state to find the stage entry.
        var info = myStageStage.Info.StageInfoList[stage.GetCurStateInfo().SubStateList[0].Behaviour.CompIndex];
        if (myActionPowerObj != null)
        {
            // The cost block is shown only when the stage costs action power.
            myActionPowerObj.SetActive(info.ActionPower > 0);
        }
        if (myActionPowerText != null)
        {
            myActionPowerText.text = info.ActionPower.ToString();
        }
        int level = (int)stage.GetComponent<MyLevel>().Component.Level;
        if (myLevelText != null)
        {
            myLevelText.Format(level);
        }

        foreach (var item in myAwardList)
        {
            Destroy(item.gameObject);
        }
        myAwardList.Clear();
        var stageInfo = ConfigManager.Instance.GetParser<StageInfoParser>().Get(info.StageId);
        // First-clear awards are resolved from the stage's reward rules at the entity's current
        // level.
        var awardDict = ConfigManager.Instance.GetParser<RewardRuleInfoParser>().GetRewardDictByRuleList(stageInfo.FirstAwards, (int)stage.GetComponent<MyLevel>().Component.Level);
        foreach (var pair in awardDict)
        {
            var item = ItemIconManager.Instance.InstantiateSquare(pair.Key, myAwardSlot).SetClickPopupInfoDialog();
            // A count of 0 shows an empty label instead of "0".
            item.SetBottomText(pair.Value == 0 ? "" : pair.Value.ToString());
            myAwardList.Add(item);
        }
    }

    private void HandleBattleBtnClicked()
    {
        OperPlayerStageStage.DoOperation(myStageStage.myContainer.Id, myStageStage.myEntity.Id, 0, null);
    }
}
