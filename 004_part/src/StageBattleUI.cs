/*
 * Shows the action power cost of a stage battle and sends the battle operation for the stage
 * entity when the button is clicked.
 */
using Common;
using UnityEngine;
using UnityEngine.UI;

public class StageBattleUI : StageUI
{
    public Text myActionPowerText;

    public Button myBattleBtn;

    private MyStageBehBattle myStageBattle;
    private int Index;
    private void Awake()
    {
        myBattleBtn.onClick.AddListener(HandleBattleBtnClicked);
    }
    public override void Init(MyWorldStage stage)
    {
        myStageBattle = stage.GetComponent<MyStageBehBattle>();
        // Looks up the battle entry through the current state's sub-state Index and its
        // behaviour's CompIndex.
        var info = myStageBattle.Info.BattleInfoList[stage.GetCurStateInfo().SubStateList[Index].Behaviour.CompIndex];
        myActionPowerText.text = info.ActionPower.ToString();
    }
    private void HandleBattleBtnClicked()
    {
        OperPlayerStageBattle.DoOperation(myStageBattle.myContainer.Id, myStageBattle.myEntity.Id, Index, null);
    }
}
