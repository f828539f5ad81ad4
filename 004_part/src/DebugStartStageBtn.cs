/*
 * Button that starts a debug stage using the stage number typed in the input field.
 */
using UnityEngine;
using UnityEngine.UI;


// 开始debug关卡
public class DebugStartStageBtn : MonoBehaviour
{
    public InputField myStageInputField;
    public Button myBtn;


    void Awake()
    {
        myBtn.onClick.AddListener(HandleOnClick);
    }

    void HandleOnClick()
    {
        // int.Parse throws on empty or non-numeric text, so no stage is started.
        OperPlayerDebugStartStage.DoOperation(int.Parse(myStageInputField.text));
    }
}
