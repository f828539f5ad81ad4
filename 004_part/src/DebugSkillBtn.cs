/*
 * Skill icon button that, in debug mode, applies the icon's skill for its entity at the debug
 * center's current skill target.
 */
using UnityEngine;
using UnityEngine.UI;


// debug技能按钮
public class DebugSkillBtn : GameUIBase
{
    public GameSkillIcon myIcon;
    public Button myBtn;


    protected override void Init()
    {
        if (MyGameDebugCenter.Instance == null)
        {
            // Without a debug center the button is disabled and gets no click listener.
            myBtn.enabled = false;
            return;
        }

        myBtn.enabled = true;
        myBtn.onClick.AddListener(HandleOnClick);
        // The serialized icon reference is replaced by the GameSkillIcon on this same object.
        myIcon = GetComponent<GameSkillIcon>();
    }

    void HandleOnClick()
    {
        OperPlayerDebugApplySkill.DoOperation(
            myIcon.myEntity.Id,
            myIcon.mySkillIndex,
            MyGameDebugCenter.Instance.mySkillTarget
            );
    }
}
