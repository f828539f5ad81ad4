/*
 * Shows an adventure stage's localized description, optional result text and one choice button per
 * sub-state of the current state. All texts come from keys built from the entity class id and the
 * state. Clicking a choice starts that sub-state through StageUIManager. The window closes when
 * the stage's state goes past its last configured state.
 */
using Common;
using Config;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class StageAdventureUI : StageUI
{
    /// <summary>
    /// Keys are built as class id then state, with a button index last. For example, class 12 in
    /// state 1 gives "world_adventure_12_1" and "world_adventure_12_1_btn_0".
    /// </summary>
    public const string myDescFormat = "world_adventure_{0}_{1}";
    public const string myResultFormat = "world_adventure_{0}_{1}_result";
    public const string myBtnTextFormat = "world_adventure_{0}_{1}_btn_{2}";
    public Text myDesc;

    public GameObject myResultObj;
    public Text myResultDesc;

    public List<Button> myBtns;
    public List<Text> myBtnText;

    private MyWorldStage myWorldStage;
    private WorldStageComponent myWorldStageComponent;
    private List<ItemIcon> myAwardList = new List<ItemIcon>();
    private int Index = 0;
    private void OnDestroy()
    {
        if (myWorldStageComponent != null)
        {
            myWorldStageComponent.OnStateUpdate -= Component_OnStateUpdate;
        }
    }
    public override void Init(MyWorldStage stage)
    {
        myWorldStage = stage;
        myWorldStageComponent = myWorldStage.Component;
        myWorldStageComponent.OnStateUpdate += Component_OnStateUpdate;
        var descKey = string.Format(myDescFormat, stage.myEntity.ClassId, stage.Component.State);
        var desc = LanguageManager.Instance.GetTextOrNull(descKey);
        // A missing key leaves whatever text the prefab already has.
        if (!string.IsNullOrEmpty(desc))
        {
            myDesc.text = desc;
        }
        var resultKey = string.Format(myResultFormat, stage.myEntity.ClassId, stage.Component.State);
        var result = LanguageManager.Instance.GetTextOrNull(resultKey);
        // The result block is shown only when a result text exists for this state.
        if (!string.IsNullOrEmpty(result))
        {
            myResultObj.SetActive(true);
            myResultDesc.text = result;
        }
        else
        {
            myResultObj.SetActive(false);
        }
        var curState = stage.GetCurStateInfo();
        // Hides all buttons first, so only the first SubStateList.Count buttons are visible;
        // myBtns and myBtnText need at least that many entries.
        foreach (var btn in myBtns)
        {
            btn.gameObject.SetActive(false);
        }
        for (int i = 0; i < curState.SubStateList.Count; ++i)
        {
            // Copied into a local so each listener captures its own index rather than the loop
            // variable.
            int index = i;
            // A reopened dialog is inited again: the button's previous listener goes first.
            myBtns[i].onClick.RemoveAllListeners();
            myBtns[i].onClick.AddListener(() => OnBtnClick(stage, index));
            myBtns[i].gameObject.SetActive(true);
            var btnTextKey = string.Format(myBtnTextFormat, stage.myEntity.ClassId, stage.Component.State, i);
            var btnText = LanguageManager.Instance.GetTextOrNull(btnTextKey);
            if (!string.IsNullOrEmpty(btnText))
            {
                myBtnText[i].text = btnText;
            }
        }
    }
    /// <summary>
    /// A state index at or beyond the number of state configs means the stage has no further state
    /// to show, so the window closes.
    /// </summary>
    private void Component_OnStateUpdate(WorldStageComponent obj)
    {
        if (obj.State >= myWorldStage.myStateCfgs.Count)
        {
            WindowManager.Instance.Close(gameObject);
        }
    }
    private void OnBtnClick(MyWorldStage stage, int index)
    {
        StageUIManager.Instance.StartStage(stage, index, (ec) =>
        {
            // Only a nonzero error code closes the window, after showing the error text.
            if (ec != 0)
            {
                MessageDialog.Popup(LanguageManager.Instance.GetErrText(ec));
                WindowManager.Instance.Close(gameObject);
            }
        });
    }
}
