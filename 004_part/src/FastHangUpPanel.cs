/*
 * Offers one fast hang-up action, paid for first by a remaining daily free use and otherwise by
 * one item; when neither is available it counts down to the next server-local midnight. OnOpen
 * hides the money bar and calls Refresh, which shows one of three display groups and sets
 * CanFastHangUp. The button handler checks that flag before calling the server operation. When the
 * countdown reaches midnight it calls Refresh again, and OnClose stops the countdown and restores
 * the money bar.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class FastHangUpPanel : PlayerUIBase, IWindowHandler
{
    public Button myBtn;

    [Header("消耗道具")]
    public GameObject myCostObj;
    public Text myItemCount;

    [Header("可免费")]
    public GameObject myFreeObj;
    public MultiLanguageText myFreeText;

    [Header("下次免费时间")]
    public GameObject myNextFreeTimeObj;
    public MultiLanguageText myNextFreeTimeText;
    
    /// <summary>
    /// Set only by Refresh. False means there is neither a free use nor the item, so a click only
    /// shows a system message.
    /// </summary>
    private bool CanFastHangUp;

    private void Awake()
    {
        myBtn.onClick.AddListener(onBtnClick);
    }

    private void Refresh()
    {
        // Free uses are checked before the item. With 3 free uses per day and 1 already used, the
        // free group shows 2 and no item is spent.
        if(MeManager.MainPlayer.FastHangUpData.TodayFastHangUpCount < Common.Formula.DayFreeFastHangUpTimes)
        {
            myFreeObj.SetActive(true);
            myCostObj.SetActive(false);
            myNextFreeTimeObj.SetActive(false);
            myFreeText.Format(Common.Formula.DayFreeFastHangUpTimes - MeManager.MainPlayer.FastHangUpData.TodayFastHangUpCount);
            CanFastHangUp = true;
        }
        else if(MeManager.MainPlayer.HasItem(Common.Const.FastHangUpItemId, 1))
        {
            myFreeObj.SetActive(false);
            myCostObj.SetActive(true);
            myNextFreeTimeObj.SetActive(false);
            myItemCount.text = "1";
            CanFastHangUp = true;
        }
        else
        {
            myFreeObj.SetActive(false);
            myCostObj.SetActive(false);
            myNextFreeTimeObj.SetActive(true);
            CanFastHangUp = false;
            // Each Refresh that reaches this branch starts a countdown, and OnClose's
            // StopAllCoroutines ends it.
            StartCoroutine(CoolDown());
        }
    }

    IEnumerator CoolDown()
    {
        var startLocalTime = Common.TimeManager.Instance.GetServerLocalDateTime();
        // The target is the start of the next calendar day in server-local time. A start at
        // 22:30:15 gives 01:29:45 left.
        var tomorrow = startLocalTime.AddDays(1).Date;
        while(true)
        {
            var currentLocalTime = Common.TimeManager.Instance.GetServerLocalDateTime();

            if(currentLocalTime >= tomorrow)
            {
                break;
            }

            // Only hours, minutes and seconds are shown, since the gap to tomorrow is always less
            // than one day.
            TimeSpan ts = tomorrow - currentLocalTime;
            myNextFreeTimeText.Format(
                string.Format("{0:00}:{1:00}:{2:00}", ts.Hours, ts.Minutes, ts.Seconds)
            );
            yield return new WaitForSeconds(1);
        }
        // Re-evaluates the three cases once midnight is reached, without waiting for the panel to
        // reopen.
        Refresh();
    }

    private void onBtnClick()
    {
        if(CanFastHangUp == false)
        {
            BroadcastManager.Instance.SystemMsg("道具不足哦");
            return;
        }
        // On success this window closes and the reward panel opens. On a non-zero code the error
        // text is broadcast and the panel stays open.
        OperPlayerFastHangUp.DoOperation((errCode) => {
            if(errCode != 0)
            {
                BroadcastManager.Instance.SystemMsg(LanguageManager.Instance.GetErrText(errCode));
                return;
            }

            WindowManager.Instance.Close(gameObject);
            WindowManager.Instance.Popup(WindowName.HANG_UP_REWARD_PANEL, null);
        });
    }

    public void OnOpen(object data)
    {
        MainUIRoot.Instance.SetMoneyUIVisible(false);
        Refresh();
    }

    public void OnClose()
    {
        MainUIRoot.Instance.SetMoneyUIVisible(true);
        StopAllCoroutines();
    }
}
