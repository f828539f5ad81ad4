/*
 * Runs the first visit to the world map: a fruit-introduction dialog with its hint shown, a
 * highlight on the create-character button, then an action-power dialog with its hint shown,
 * before reporting completion. Each dialog is waited on by polling its TalkFinish flag, and
 * character creation is waited on through a static success event hooked only for that step.
 */
using Common;
using System.Collections;
using UnityEngine;

/// <summary>
/// 首次来到世界地图引导
/// </summary>
public class FirstArriveWorldGuide : GuideEventBase
{
    public int myIntroduceFruitDialogId = 4;    //介绍果实属性对话ID
    public int myDialogId = 5;
    public RectTransform myTransfrom;
    public GameObject myFruitHintObj;   //右下角果实提示对话框
    public GameObject myActionPowerHintObj; //右下角行动力对话框

    
    /// <summary>
    /// Set by OnCreateCharacter and never cleared.
    /// </summary>
    private bool Created;       //是否创建角色

    private TalkDialog myDialog;    //弹出的对话框

    public override bool NeedGuide()
    {
        // Offered only while progress on world map 0 is zero.
        return Formula.CalcWorldMapProgress(MeManager.MainPlayer.GetWorldMapData(0)) == 0;
    }

    public override void Run()
    {
        base.Run();
        StartCoroutine(Guide());
    }

    private IEnumerator Guide()
    {
        myFruitHintObj.SetActive(true);
        myDialog = WindowManager.Instance.Popup(WindowName.TALK_DIALOG).GetComponent<TalkDialog>();
        myDialog.Init(myIntroduceFruitDialogId);
        yield return new WaitUntil(() => myDialog.TalkFinish);
        myFruitHintObj.SetActive(false);

        // The highlight needs the create-character UI to exist; without it the guide still waits
        // for creation.
        if(ExploreCreateCharacterUI.Instance != null)
        {
            GuideMask.Instance.Play(ExploreCreateCharacterUI.Instance.myCreateCharacterBtn.GetComponent<RectTransform>());
        }
        OperPlayerExploreCreateCharacter.OnSuccess += OnCreateCharacter;
        yield return new WaitUntil(() => Created);
        GuideMask.Instance.Close();
        OperPlayerExploreCreateCharacter.OnSuccess -= OnCreateCharacter;

        //直接弹出对话框而不是提示一段时间后弹出对话框，让玩家可以直接看
        myActionPowerHintObj.SetActive(true);
        myDialog = WindowManager.Instance.Popup(WindowName.TALK_DIALOG).GetComponent<TalkDialog>();
        myActionPowerHintObj.SetActive(true);
        myDialog.Init(myDialogId);
        yield return new WaitUntil(() => myDialog.TalkFinish);
        myActionPowerHintObj.SetActive(false);

        NotifyGuideFinish();
    }

    private void OnCreateCharacter()
    {
        Created = true;
    }
}
