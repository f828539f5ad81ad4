/*
 * A button that opens the hang-up reward panel, with an icon that grows from small to medium to
 * large as hang-up time passes. AutoRefresh reads the time elapsed since the hang-up start, sets
 * the sprite for the current stage and waits until the next threshold, reading the elapsed time
 * again after each wait. It restarts on enable and after each reward collection.
 */
using System.Collections;
using System.Collections.Generic;
using Common;
using UnityEngine;
using UnityEngine.UI;

public class PlayerGetHangUpRewardBtn : PlayerUIBase
{
    public static PlayerGetHangUpRewardBtn Instance;
    public Button myBtn;

    public Sprite mySmallSprite;
    public Sprite myMediumSprite;
    public Sprite myLargeSprite;

    /// <summary>
    /// Thresholds are in hours. If myMediumHours exceeds myLargeHours, the medium sprite is skipped
    /// once the first wait ends.
    /// </summary>
    [Rename("多少小时后显示中量图标")]public float myMediumHours;
    [Rename("多少小时后显示大量图标")]public float myLargeHours;

    public Image myIcon;
    /// <summary>
    /// An editor callback that fills the button from the same object.
    /// </summary>
    private void Reset()
    {
        myBtn = GetComponent<Button>();
    }

    private void Awake()
    {
        Instance = this;

        myBtn.onClick.AddListener(onBtnClick);
        MyEventManager.OnGetHangUpReward += MyEventManager_OnGetHangUpReward;
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        MyEventManager.OnGetHangUpReward -= MyEventManager_OnGetHangUpReward;
        Instance = null;
    }

    private void MyEventManager_OnGetHangUpReward(bool levelUp)
    {
        // Stopped before restarting so only one AutoRefresh runs.
        StopAllCoroutines();
        StartCoroutine(AutoRefresh());
    }

    void OnEnable()
    {
        StartCoroutine(AutoRefresh());
    }

    void OnDisable()
    {
        StopAllCoroutines();
    }

    IEnumerator AutoRefresh()
    {
        float elapsedSeconds = TimeManager.Instance.CalcTimeElapsed(MeManager.MainPlayer.HangUpData.HangUpStartTime);
        float elapsedHours = Formula.SecondToHour(elapsedSeconds);
        // With medium at 2 and large at 8, an elapsed time of 3 hours skips this block, sets the
        // medium sprite, waits 5 hours and then sets the large sprite.
        if(elapsedHours < myMediumHours)
        {
            myIcon.sprite = mySmallSprite;
            float waitSeconds = Formula.HourToSecond(myMediumHours) - elapsedSeconds;
            yield return new WaitForSeconds(waitSeconds);
            // Elapsed time is read again from the clock rather than assumed, so the next
            // comparison uses the real time after the wait.
            elapsedSeconds = TimeManager.Instance.CalcTimeElapsed(MeManager.MainPlayer.HangUpData.HangUpStartTime);
            elapsedHours = Formula.SecondToHour(elapsedSeconds);
        }

        if(elapsedHours < myLargeHours)
        {
            myIcon.sprite = myMediumSprite;
            float waitSeconds = Formula.HourToSecond(myLargeHours) - elapsedSeconds;
            yield return new WaitForSeconds(waitSeconds);
            elapsedSeconds = TimeManager.Instance.CalcTimeElapsed(MeManager.MainPlayer.HangUpData.HangUpStartTime);
            elapsedHours = Formula.SecondToHour(elapsedSeconds);
        }

        myIcon.sprite = myLargeSprite;
    }

    private void onBtnClick()
    {
        WindowManager.Instance.Popup(WindowName.HANG_UP_REWARD_PANEL, null);
    }
}
