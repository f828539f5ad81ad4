/*
 * Skill list that, in debug mode, re-inits with the debug center's controlled entity whenever that
 * entity changes.
 */
using UnityEngine;
using UnityEngine.UI;


// debug技能列表
public class DebugSkillListUI : GameUIBase
{
    public SkillListUI mySkillListUI;


    protected override void Init()
    {
        if (MyGameDebugCenter.Instance == null)
        {
            // Outside debug mode no handler is registered, so the list is never re-inited from
            // here.
            return;
        }

        MyGameDebugCenter.Instance.OnControlEntityUpdated += Instance_OnControlEntityUpdated;
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();

        if (MyGameDebugCenter.Instance != null)
        {
            MyGameDebugCenter.Instance.OnControlEntityUpdated -= Instance_OnControlEntityUpdated;
        }
    }

    void Instance_OnControlEntityUpdated()
    {
        // The entity is read from the center when the event fires, since the event carries no
        // arguments.
        mySkillListUI.Init(MyGameDebugCenter.Instance.myControlEntity);
    }
}
