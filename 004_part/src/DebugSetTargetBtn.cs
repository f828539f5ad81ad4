/*
 * Button that asks the debug center to set the target for a position-type skill.
 */
using UnityEngine;
using UnityEngine.UI;


// 设Pos类型技能对象
public class DebugSetTargetBtn : MonoBehaviour
{
    public Button myBtn;


    void Awake()
    {
        myBtn.onClick.AddListener(HandleOnClick);
    }

    void HandleOnClick()
    {
        MyGameDebugCenter.Instance.SetPosSkillTarget();
    }
}
