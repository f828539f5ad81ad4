/*
 * Walks a first-time player through fast hang-up: a talk dialog, a highlight on the hang-up
 * button, then a highlight on the confirm control once the hang-up panel is on top, and finally a
 * wait for the hang-up reward and, on a level-up, for the level-up dialog to close. The success
 * flag is set by an event subscribed in RegisterGuide, which the manager calls before Run, so a
 * success raised at any point after registration is not missed. Each later wait subscribes a local
 * callback and removes it once its condition holds.
 */
using System;
using System.Collections;
using UnityEngine;

public class FastHangUpGuide : GuideEventBase
{
    public int myDialogId = 2;
    public RectTransform myConfirmTransfrom;

    private bool TalkFinished;
    private bool FastHangUpSuccess;

    public override void RegisterGuide()
    {
        base.RegisterGuide();
        MyEventManager.OnFastHangUp += OperPlayerFastHangUp_OnSuccess;
    }

    public override void UnregisterGuide()
    {
        base.UnregisterGuide();
        MyEventManager.OnFastHangUp -= OperPlayerFastHangUp_OnSuccess;
    }


    public override bool NeedGuide()
    {
        // Offered only while the player has never done a fast hang-up.
        return MeManager.MainPlayer.FastHangUpData.FastHangUpCount == 0;
    }

    public override void Run()
    {
        base.Run();
        StartCoroutine(Guide());
    }
    
    

    private IEnumerator Guide()
    {
        TalkDialog dialog = WindowManager.Instance.Popup(WindowName.TALK_DIALOG).GetComponent<TalkDialog>();
        dialog.OnTalkFinish += Dialog_OnTalkFinish;
        dialog.Init(myDialogId);
        yield return new WaitUntil(() => TalkFinished);
        dialog.OnTalkFinish -= Dialog_OnTalkFinish;

        // The button highlight is skipped when the panel is already open, since the panel check
        // below then succeeds at once.
        if(!WindowManager.Instance.IsWindowPopup(WindowName.FAST_HANG_UP_PANEL))
        {
            //只有当闲暇挂机面板不存在时，才提示进入闲暇挂机
            GuideMask.Instance.Play(MainUIRoot.Instance.myFastHangUpBtn.GetComponent<RectTransform>());
        }

        FastHangUpPanel myFastHangUpPanel = null;
        Action onWindowChanged = () => {
            FastHangUpPanel panel = 
                WindowManager.Instance.GetTopWindow()?.GetComponent<FastHangUpPanel>();
            if(panel != null)
            {
                myFastHangUpPanel = panel;
            }
        };
        WindowManager.Instance.OnWindowChanged += onWindowChanged;
        // Called once by hand so that a panel already on top counts without waiting for a window
        // change.
        onWindowChanged();

        yield return new WaitUntil(() => myFastHangUpPanel != null);
        WindowManager.Instance.OnWindowChanged -= onWindowChanged;

        GuideMask.Instance.Play(myConfirmTransfrom);
        
        yield return new WaitUntil(() => FastHangUpSuccess);
        GuideMask.Instance.Close();

        bool gotHangUpReward = false;
        bool isLevelUp = false;
        Action<bool> onGetHangUpReward = (levelUp) => {
            gotHangUpReward = true;
            isLevelUp = levelUp;
        };
        MyEventManager.OnGetHangUpReward += onGetHangUpReward;
        yield return new WaitUntil(() => gotHangUpReward);
        MyEventManager.OnGetHangUpReward -= onGetHangUpReward;

        // The level-up flag comes from the reward event's argument; without a level-up the guide
        // finishes right after the reward.
        if(isLevelUp)
        {
            
            bool closeLevelUpPanel = false;
            Action<GameObject> onWindowClosed = (obj) => {

                if(obj.GetComponent<LevelUpConfirmDialog>() != null)
                {
                    closeLevelUpPanel = true;
                }

            };
            WindowManager.Instance.OnWindowClosed += onWindowClosed;
            yield return new WaitUntil(() => closeLevelUpPanel);
            WindowManager.Instance.OnWindowClosed -= onWindowClosed;
        }



        NotifyGuideFinish();    
    }

    void Dialog_OnTalkFinish()
    {
        TalkFinished = true;
    }
    
    void OperPlayerFastHangUp_OnSuccess()
    {
        FastHangUpSuccess = true;
    }

}
