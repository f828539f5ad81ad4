/*
 * Shows a dialog, then highlights the fruit tree and leaves the coroutine; completion comes from
 * the fruit-tree reward event, subscribed at registration, which closes the mask and reports
 * finish.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 获取家园果树奖励的引导
/// </summary>
public class GetHomeFruitTreeRewardGuide : GuideEventBase
{
    public int myDialogId = 6;
    public RectTransform myTransfrom;

    public override bool NeedGuide()
    {
        // Offered only while the player has never taken a fruit-tree reward.
        return MeManager.MainPlayer.GetFruitTreeRewardCount == 0;
    }

    public override void RegisterGuide()
    {
        base.RegisterGuide();
        MyEventManager.OnGetFruitTreeReward += Finished;
    }

    public override void UnregisterGuide()
    {
        base.UnregisterGuide();
        MyEventManager.OnGetFruitTreeReward -= Finished;
    }

    public override void Run()
    {
        base.Run();
        StartCoroutine(Guide());
    }

    private IEnumerator Guide()
    {
        TalkDialog dialog = WindowManager.Instance.Popup(WindowName.TALK_DIALOG).GetComponent<TalkDialog>();
        dialog.Init(myDialogId);
        yield return new WaitUntil(() => dialog.TalkFinish);

        GuideMask.Instance.Play(myTransfrom);

    }

    /// <summary>
    /// Finish is reported here, not at the end of Guide.
    /// </summary>
    private void Finished()
    {
        GuideMask.Instance.Close();
        NotifyGuideFinish();
    }

}
