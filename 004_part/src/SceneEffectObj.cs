/*
 * Plays a prefab effect during a window of in-game day hours, but only while the scene weather
 * equals myWether. Start derives the window length, including windows that wrap past midnight. It
 * then applies the current weather and subscribes to SceneLightCenter's weather changes. On a
 * match, IsInDuration tells whether the clock is inside the window and how long until it ends or
 * opens. The effect starts now or after that delay, and afterwards DelayEnd and DelayStart
 * alternate to stop and restart it. A mismatch destroys the playing effect and cancels pending
 * coroutines.
 */
using Common;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SceneEffectObj : MonoBehaviour
{
    public MyLightWether myWether;

    [Tooltip("效果开始时间，如果和结束时间相同则表示一直持续")]
    public float myStartTime;
    [Tooltip("效果结束时间，如果小于开始时间，则说明时间段跨越0点到第二天")]
    public float myEndTime;

    public GameObject myPlayablePrefab;

    [Tooltip("如果为空，则target就是自身")]
    public GameObject myTarget;

    //预播放场景事件
    private MyPlayable myPlayable;

    //持续时间
    private float myDuration;

    void Start()
    {
        if(myEndTime > myStartTime)
        {
            myDuration = myEndTime - myStartTime;
        }
        else if(myStartTime > myEndTime)
        {
            // Example: a start of 22 and an end of 2 give 24 − 22 + 2 = 4.
            myDuration = 24f - myStartTime + myEndTime;
        }
        else
        {
            // -1 marks an always-on effect, for which StartPlayable schedules no end.
            myDuration = -1f;
        }

        Instance_OnWetherUpdate(SceneLightCenter.Instance.CurWether);
        SceneLightCenter.Instance.OnWetherUpdate += Instance_OnWetherUpdate;
    }

    private void OnDestroy()
    {
        Destroy(myPlayable);
    }

    private void Instance_OnWetherUpdate(MyLightWether wether)
    {
        if(wether != myWether)
        {
            if(myPlayable != null)
            {
                Destroy(myPlayable.gameObject);
            }
            // Stopping all coroutines cancels both a pending start and a pending end.
            StopAllCoroutines();
        }
        else
        {
            if(IsInDuration(out var remainTime))
            {
                // Inside the window, remainTime is the time left, so the effect runs only until
                // the window closes. For an always-on effect it is -1, and no end is set.
                StartPlayable(remainTime);
            }
            else
            {
                // Outside the window, remainTime is the wait until it opens, and the delayed start
                // then runs for the full myDuration.
                StartCoroutine(DelayStart(remainTime));
            }
        }
    }

    IEnumerator DelayStart(float delay)
    {
        yield return new WaitForSeconds(delay);
        StartPlayable(myDuration);
    }

    void StartPlayable(float duration)
    {
        myPlayable = MyPlayableUtility.PlayPlayable(myPlayablePrefab, gameObject, myTarget == null ? gameObject : myTarget, 1f, null, null);
        if (duration > 0)
        {
            StartCoroutine(DelayEnd(duration));
        }
    }

    IEnumerator DelayEnd(float delay)
    {
        yield return new WaitForSeconds(delay);
        Destroy(myPlayable.gameObject);
        // The next start waits the rest of the 24 cycle, e.g. 20 for a window of length 4.
        StartCoroutine(DelayStart(24f - myDuration));
    }

    bool IsInDuration(out float remainTime)
    {
        // Equal start and end mean always active, with -1 meaning no remaining limit.
        if (myEndTime == myStartTime)
        {
            remainTime = -1f;
            return true;
        }

        var totalTime = GameTimeManager.Instance.GetDayTime();
        // Example for a window of 8–18: at 10 it is inside with 8 left; at 6 it opens in 2; at 20
        // it opens in 24 − 20 + 8 = 12.
        if (myEndTime > myStartTime)
        {
            //[st, et]
            var r = totalTime >= myStartTime && totalTime <= myEndTime;
            if (r)
            {
                remainTime = myEndTime - totalTime;
                return r;
            }
            if (totalTime < myStartTime)
            {
                remainTime = myStartTime - totalTime;
                return r;
            }
            else
            {
                remainTime = 24 - totalTime + myStartTime;
                return r;
            }
        }
        else
        {
            // Example for a wrapping window of 22–2: at 23 it is inside with 24 − 23 + 2 = 3 left;
            // at 1 it has 1 left; at 12 it opens in 10.
            var r = totalTime >= myStartTime || totalTime <= myEndTime;
            if (r)
            {
                if (totalTime >= myStartTime)
                {
                    remainTime = 24f - totalTime + myEndTime;
                    return r;
                }
                else
                {
                    remainTime = myEndTime - totalTime;
                    return r;
                }
            }
            else
            {
                remainTime = myStartTime - totalTime;
                return r;
            }
        }
    }
}
