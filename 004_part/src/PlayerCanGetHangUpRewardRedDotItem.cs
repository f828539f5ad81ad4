/*
 * Shows a red dot once myShowRedDotDuration seconds have passed since the hang-up start, and hides
 * it again each time the hang-up reward is collected. myTimeToGetReward holds the remaining wait,
 * and any value of zero or less shows the dot.
 */
using Common;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 玩家可领取挂机奖励
/// </summary>
public class PlayerCanGetHangUpRewardRedDotItem : RedDotItemBase
{
    [Rename("多少秒后显示红点")]public float myShowRedDotDuration = 600;
    float myTimeToGetReward;

    private void OnEnable()
    {
        MyEventManager.OnGetHangUpReward += MyEventManager_OnGetHangUpReward;

        // With a duration of 600 and 250 seconds elapsed, 350 remain. With 700 elapsed the value
        // is -100, so the dot shows at once and CoolDown returns immediately.
        myTimeToGetReward = myShowRedDotDuration - TimeManager.Instance.CalcTimeElapsed(MeManager.MainPlayer.HangUpData.HangUpStartTime);
        Refresh();
        StartCoroutine(CoolDown());
    }

    private void OnDisable()
    {
        MyEventManager.OnGetHangUpReward -= MyEventManager_OnGetHangUpReward;
        StopAllCoroutines();
    }

    private void MyEventManager_OnGetHangUpReward(bool levelUp)
    {
        // After a collection the full duration starts over. The running wait is stopped first so
        // only one CoolDown is active.
        myTimeToGetReward = myShowRedDotDuration;
        Refresh();

        StopAllCoroutines();
        StartCoroutine(CoolDown());
    }

    IEnumerator CoolDown()
    {
        if(myTimeToGetReward <= 0) yield break;
        yield return new WaitForSeconds(myTimeToGetReward);

        myTimeToGetReward = 0;
        Refresh();
    }

    public override bool ShowRedDot()
    {
        if(myTimeToGetReward > 0) return false;

        return true;
    }
}
