/*
 * Opens the stage UI for the MyWorldStage on the same object. It does this once after a delay at
 * init, when the current state names a UI, and again on every state update of the stage data.
 */
using System.Collections;
using System.Collections.Generic;
using Common;
using UnityEngine;

public class MyWorldAdventure : MyComponent<WorldAdventureComponent>
{
    /// <summary>
    /// Defaults to one WorldMoveTime plus 0.1 seconds, which is the time of a one-cell explore move
    /// plus a margin.
    /// </summary>
    public float myPopupDelay = Const.WorldMoveTime + 0.1f;

    MyWorldStage MyWorldStage;

    protected override void InitImpl(bool newEntity)
    {
        base.InitImpl(newEntity);

        MyWorldStage = GetComponent<MyWorldStage>();

        MyWorldStage.StageStateCfg cfg = MyWorldStage.GetCurStateCfg();
        if (cfg != null && !string.IsNullOrEmpty(cfg.myUIName))
        {
            StartCoroutine(DelayShowUI());
        }

        MyWorldStage.Component.OnStateUpdate += Component_OnStateUpdate;
    }

    void Component_OnStateUpdate(Common.WorldStageComponent obj)
    {
        StageUIManager.Instance.ShowStageUI(MyWorldStage);
    }

    IEnumerator DelayShowUI()
    {
        yield return new WaitForSeconds(myPopupDelay);
        StageUIManager.Instance.ShowStageUI(MyWorldStage);
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        if (MyWorldStage != null)
        {
            MyWorldStage.Component.OnStateUpdate -= Component_OnStateUpdate;
        }
        // Stops a pending delayed popup so it cannot open after destruction.
        StopAllCoroutines();
    }
}
