/*
 * Shows a touch interaction's action power cost, function description and button label. Clicking
 * sends the touch operation and closes the window. Init reads the touch entry of sub-state 0 of
 * the current state, and every field it fills is optional.
 */
using Common;
using UnityEngine;
using UnityEngine.UI;

public class StageTouchUI : StageUI
{
    public GameObject myActionPowerObj;
    public Text myActionPowerText;

    public Button myTouchBtn;
    public Text myBtnText;
    public Text myFuncDescText;

    private MyStageBehTouch myStageTouch;
    private void Awake()
    {
        myTouchBtn.onClick.AddListener(HandleTouchBtnClicked);
    }
    public override void Init(MyWorldStage stage)
    {
        myStageTouch = stage.GetComponent<MyStageBehTouch>();
        var info = myStageTouch.Info.TouchInfoList[stage.GetCurStateInfo().SubStateList[0].Behaviour.CompIndex];

        if (myActionPowerObj != null)
        {
            myActionPowerObj.SetActive(info.ActionPower > 0);
        }
        if (myActionPowerText != null)
        {
            myActionPowerText.text = info.ActionPower.ToString();
        }
        if (myFuncDescText != null)
        {
            // A configured description key takes priority; without one, the entity's default
            // function description is used.
            myFuncDescText.text = string.IsNullOrEmpty(info.Desc) ? Common.Formula.GetEcEntityFunctionDesc(stage.myEntity.ClassId) : LanguageManager.Instance.GetText(info.Desc);
        }
        // The button keeps its prefab label unless a label key is configured.
        if (myBtnText != null && !string.IsNullOrEmpty(info.BtnText))
        {
            myBtnText.text = LanguageManager.Instance.GetText(info.BtnText);
        }
    }

    private void HandleTouchBtnClicked()
    {
        OperPlayerStageTouch.DoOperation(myStageTouch.myContainer.Id, myStageTouch.myEntity.Id, 0, null);
        // Closes right after sending, without waiting for a result.
        WindowManager.Instance.Close(gameObject);
    }
}
