/*
 * Shows a world stage's state through per-state config, where each myStateCfgs entry pairs a state
 * index with a UI name, start and loop playables, and an object shown only in that state. Init
 * plays the appear playable for new entities, activates the state object and starts the loop
 * playable. Each state update from the data re-activates the objects, stops the current playable,
 * plays the new state's start playable and raises OnStateUpdate.
 */
using System;
using System.Collections.Generic;
using Common;
using UnityEngine;

public class MyWorldStage : MyComponent<WorldStageComponent, WorldStageComponentInfo>
{
    [Tooltip("图标")]
    public GameObject myIconPrefab;
    public GameObject myAppearPlayable;
    public GameObject myRemovePlayable;
    [Serializable]
    public class StageStateCfg
    {
        public string myUIName;
        public GameObject myStartPlayable;
        public GameObject myLoopPlayable;
        public GameObject myObj;
    }
    public List<StageStateCfg> myStateCfgs;

    /// <summary>
    /// The last playable started; it is stopped when the state changes.
    /// </summary>
    MyPlayable myPlayable;

    public event Action<MyWorldStage> OnStateUpdate;

    protected override void InitImpl(bool newEntity)
    {
        if (newEntity && myAppearPlayable != null)
        {
            MyPlayableUtility.PlayPlayable(myAppearPlayable, gameObject, gameObject);
        }
        InitStateEffecct();

        Component.OnStateUpdate += Component_OnStateUpdate;
    }

    public override void OnRemove(MySerializable userData)
    {
        if (myRemovePlayable != null)
        {
            MyPlayableUtility.PlayPlayable(myRemovePlayable, gameObject, gameObject);
        }
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        if (Component != null)
        {
            Component.OnStateUpdate -= Component_OnStateUpdate;
        }
    }

    void InitStateEffecct()
    {
        UpdateStateObj();
        StageStateCfg cfg = GetCurStateCfg();
        if (cfg == null)
        {
            return;
        }
        if (cfg.myLoopPlayable != null)
        {
            myPlayable = MyPlayableUtility.PlayPlayable(cfg.myLoopPlayable, gameObject, gameObject);
        }
    }

    void Component_OnStateUpdate(WorldStageComponent comp)
    {
        UpdateStateObj();
        if (myPlayable != null)
        {
            myPlayable.Stop();
        }
        StageStateCfg cfg = GetCurStateCfg();
        // With no config for the new state, the old playable stays stopped and OnStateUpdate is
        // not raised.
        if (cfg == null)
        {
            return;
        }
        if (cfg.myStartPlayable != null)
        {
            myPlayable = MyPlayableUtility.PlayPlayable(cfg.myStartPlayable, gameObject, gameObject);
        }
        if (OnStateUpdate != null)
            OnStateUpdate(this);
    }

    void UpdateStateObj()
    {
        //刷新prefab的激活
        for (int i = 0; i < myStateCfgs.Count; ++i)
        {
            // The list index is the state: with State 1, only myStateCfgs[1].myObj is active and
            // the rest are hidden, while a state outside the list hides them all.
            GameObject obj = myStateCfgs[i].myObj;
            if (obj == null)
            {
                continue;
            }

            //刷新显示状态
            obj.SetActive(Component.State == i);
        }
    }

    public StageStateInfo GetCurStateInfo()
    {
        return Component.GetCurStateInfo();
    }

    public StageStateCfg GetCurStateCfg()
    {
        // A negative state or one past the end of the list has no config and returns null.
        if (Component.State < 0 || Component.State >= myStateCfgs.Count)
        {
            return null;
        }
        return myStateCfgs[Component.State];
    }
}
