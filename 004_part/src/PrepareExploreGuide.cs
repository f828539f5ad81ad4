/*
 * Guides the first expedition through callbacks instead of a coroutine: after the prepare dialog
 * ends, the explore button is highlighted, and window changes are watched until the explore start
 * panel is on top, when its start button is highlighted instead. The player-explore event, hooked
 * at registration, closes the mask.
 */
using Common;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 引导第一次探险流程的引导
/// </summary>
public class PrepareExploreGuide : GuideEventBase
{
    public int myPrepareDialogId = 3;
    private TalkDialog myDialog;
    private Button myStartExploreBtn;

    public override bool NeedGuide()
    {
        // Same condition as the first-world-map guide: progress on world map 0 is zero.
        return Formula.CalcWorldMapProgress(MeManager.MainPlayer.GetWorldMapData(0)) == 0;
    }

    public override void RegisterGuide()
    {
        base.RegisterGuide();
        MyEventManager.OnPlayerExplore += Finished;
    }

    public override void UnregisterGuide()
    {
        base.UnregisterGuide();
        MyEventManager.OnPlayerExplore -= Finished;
    }

    public override void Run()
    {
        base.Run();
        myDialog = WindowManager.Instance.Popup(WindowName.TALK_DIALOG).GetComponent<TalkDialog>();
        myDialog.OnTalkFinish += OnPrepareDialogFinished; ;
        myDialog.Init(myPrepareDialogId);
    }

    private void OnPrepareDialogFinished()
    {
        myDialog.OnTalkFinish -= OnPrepareDialogFinished;
        GuideMask.Instance.Play(MainUIRoot.Instance.myExploreBtn.GetComponent<RectTransform>());
        WindowManager.Instance.OnWindowChanged += IntroduceFruit;
    }

    private void IntroduceFruit()
    {
        ExploreStartPanel myPanel = WindowManager.Instance.GetTopWindow()?.GetComponent<ExploreStartPanel>();
        // Any other top window leaves the watcher subscribed for the next change.
        if(myPanel == null)
        {
            return;
        }
        //弹出了探险准备面板


        if(WindowManager.Instance != null)
        {
            WindowManager.Instance.OnWindowChanged -= IntroduceFruit;
        }
        myStartExploreBtn = myPanel.myStartBtn;
        GuideMask.Instance.Play(myStartExploreBtn.GetComponent<RectTransform>());
    }

    private void Finished(int obj)
    {
        GuideMask.Instance.Close();
    }
}
