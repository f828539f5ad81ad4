/*
 * Turns stage interaction events into a stage dialog or a direct stage operation. Start publishes
 * the singleton and subscribes to WorldControlManager. An interaction passes only for an active
 * stage with an own character inside its interactive range. StartStage picks the operation from
 * the type of the sub-state's behaviour component.
 */
using Common;
using System;
using UnityEngine;
public class StageUIManager : MonoBehaviour
{
    public static StageUIManager Instance;
    private void Start()
    {
        // Instance is set in Start, so other code can only use it after this object's Start has
        // run; OnDestroy resets it to null.
        Instance = this;
        WorldControlManager.Instance.OnStageInteractive += HandleStageInteractive;
    }
    private void OnDestroy()
    {
        if (WorldControlManager.Instance != null)
        {
            WorldControlManager.Instance.OnStageInteractive -= HandleStageInteractive;
        }
        Instance = null;
    }
    /// <summary>
    /// Returns early unless the stage is active, the player has a character, and that character's
    /// grid position is within the stage's interactive range.
    /// </summary>
    private void HandleStageInteractive(MyWorldStage stage)
    {
        if (!stage.Component.IsActive())
        {
            return;
        }
        var character = MapRoot.Instance.myMeCharacter;
        if (character == null)
        {
            return;
        }
        if (!stage.Component.InInteractiveRange(character.myGridTransform.Component.Pos))
        {
            return;
        }
        ShowStageUI(stage);
    }
    public void ShowStageUI(MyWorldStage stage)
    {
        var cfg = stage.GetCurStateCfg();
        // A state config with a UI name opens that dialog; otherwise sub-state 0 starts directly
        // with no dialog.
        if (cfg != null && !string.IsNullOrEmpty(cfg.myUIName))
        {
            WindowManager.Instance.Popup(cfg.myUIName).GetComponent<StageDialog>().Init(stage);
            return;
        }
        StartStage(stage, 0);
    }
    public void StartStage(MyWorldStage stage, int index, Action<int> callback = null)
    {
        // Dispatches on the behaviour component type, either battle, touch or stage. Any other
        // type sends nothing and never invokes the callback.
        var comp = stage.Component.GetStateBehaviourComponent(index);
        if (comp.Item1 is StageBehBattleComponent)
        {
            OperPlayerStageBattle.DoOperation(stage.myContainer.Id, stage.myEntity.Id, index, callback);
        }
        else if (comp.Item1 is StageBehTouchComponent)
        {
            OperPlayerStageTouch.DoOperation(stage.myContainer.Id, stage.myEntity.Id, index, callback);
        }
        else if (comp.Item1 is IStageBehStage)
        {

            OperPlayerStageStage.DoOperation(stage.myContainer.Id, stage.myEntity.Id, index, callback);
        }
    }
}
