/*
 * Sets the description text from the stage's class id and current state.
 */
using UnityEngine;
using UnityEngine.UI;

public class StageStateDesc : StageUI
{
    public Text myDescText;
    public override void Init(MyWorldStage stage)
    {
        myDescText.text = Common.Formula.GetStageStateDesc(stage.myEntity.ClassId, stage.Component.State);
    }
}
