/*
 * Drives scene lighting by polling the game day time at an interval. It finds the two
 * MyLightDayTime markers that time lies between and raises OnLightUpdate with both markers and
 * their curve-shaped blend factor. The event also carries the weather pair and its blend.
 * SwitchWether starts a fade to a new weather and raises OnWetherUpdate at once. Update then
 * advances the fade by unscaled time and polls more often until the fade completes.
 */
using Common;
using System.Collections.Generic;
using UnityEngine;

public class SceneLightCenter : MonoBehaviour
{
    public static SceneLightCenter Instance;

    [Tooltip("正常情况下每隔多久更新一次光照")]
    public float myUpdateInterval = 0.5f;
    [Tooltip("天气变化期间每隔多久更新一次光照")]
    public float myWetherFadeUpdateInterval = 0.05f;

     [Tooltip("深夜到凌晨光线切换曲线")]
    public AnimationCurve myMidNightToMorningCurve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1));
    [Tooltip("凌晨到中午光线切换曲线")]
    public AnimationCurve myMorningToMidDayCurve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1));
    [Tooltip("中午到傍晚光线切换曲线")]
    public AnimationCurve myMidDayToDuskCurve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1));
    [Tooltip("傍晚到深夜光线切换曲线")]
    public AnimationCurve myDuskToMidNightCurve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1));

    [Tooltip("默认切换天气的过渡时间")]
    public float myDefWehterFadeTime = 3f;
    private MyLightWether myWetherFrom;
    private MyLightWether myWetherTo;
    /// <summary>
    /// Fade length in seconds of the current weather switch; 0 completes the switch on the next
    /// frame.
    /// </summary>
    private float myWehterFadeTime;
    /// <summary>
    /// Weather blend progress. 1 means no fade is running; the value is not clamped, so it can pass
    /// 1 slightly on the last step.
    /// </summary>
    private float myWetherT = 1f;
    [Tooltip("切换天气的融合曲线")]
    public AnimationCurve myWetherSwitchCurve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1));

    public delegate void LightUpdateDel(MyLightDayTime dayTimeFrom,
        MyLightDayTime dayTimeTo, float dayTimeT,
        MyLightWether wetherFrom, MyLightWether wetherTo, float wetherT);
    public event LightUpdateDel OnLightUpdate;

    public delegate void WetherUpdateDel(MyLightWether wether);
    public event WetherUpdateDel OnWetherUpdate;

    public float CurDayTime { get; set; }
    public MyLightWether CurWether { get; set; }

    private List<MyLightDayTime> _myDayTimeList;
    /// <summary>
    /// Enum.GetValues sorts by value, so the list runs in hour order, which LoadLight's search
    /// relies on. It is rebuilt on every access outside play mode and cached while playing.
    /// </summary>
    private List<MyLightDayTime> myDayTimeList
    {
        get
        {
            if (_myDayTimeList == null || !Application.isPlaying)
            {
                var values = System.Enum.GetValues(typeof(MyLightDayTime));
                _myDayTimeList = new List<MyLightDayTime>(values.Length);
                foreach (MyLightDayTime v in values)
                {
                    _myDayTimeList.Add(v);
                }
            }
            return _myDayTimeList;
        }
    }

    private float myLastUpdateTime;

    private void OnEnable()
    {
        Instance = this;
    }

    private void OnDisable()
    {
        Instance = null;
    }

    private void Update()
    {
        float updateInterval;
        // The fade advances before the throttle check, so its progress does not depend on the
        // update interval.
        if (myWetherT < 1)
        {
            if(myWehterFadeTime > 0)
            {
                // The fade advances every frame by the real elapsed time divided by the fade time,
                // so the fade speed does not depend on the frame rate.
                myWetherT += Time.unscaledDeltaTime / myWehterFadeTime;
            }
            else
            {
                myWetherT = 1;
            }
            updateInterval = myWetherFadeUpdateInterval;
        }
        else
        {
            updateInterval = myUpdateInterval;
        }
        // Throttles lighting refreshes using real time, so a paused or scaled game clock does not
        // stop them.
        if (Time.realtimeSinceStartup - myLastUpdateTime < updateInterval)
        {
            return;
        }
        myLastUpdateTime = Time.realtimeSinceStartup;

        CurDayTime = GameTimeManager.Instance.GetDayTime();
        LoadLight(CurDayTime, myWetherFrom, myWetherTo, myWetherT);
    }

    /// <summary>
    /// 设置时间 (0-24)
    /// </summary>
    public void SetDayTime(float dayTime)
    {
        // Example: 26 becomes 2, while a negative input stays negative because % keeps the sign.
        // Update overwrites CurDayTime from GameTimeManager on its next refresh.
        CurDayTime = dayTime % 24;
    }

    public void SwitchWether(MyLightWether wether, float fadeTime = -1)
    {
        // An interrupted fade restarts from the previous target weather, not from the partly
        // blended state.
        myWetherFrom = CurWether;
        myWetherTo = wether;
        myWehterFadeTime = fadeTime < 0 ? myDefWehterFadeTime : fadeTime;
        myWetherT = 0;
        CurWether = wether;
        if(OnWetherUpdate != null)
        {
            OnWetherUpdate(CurWether);
        }
    }

    /// <summary>
    /// 更新场景光照
    /// </summary>
    public void LoadLight(float dayTime, MyLightWether wetherFrom, MyLightWether wetherTo, float wetherT)
    {
        // In play mode, the method returns early when nothing listens.
        if(Application.isPlaying && OnLightUpdate == null)
        {
            return;
        }

        var dayTimeFrom = MyLightDayTime.MidNight;
        var dayTimeTo = MyLightDayTime.MidNight;
        float dayTimeT = 0f;
        bool foundDayTime = false;
        //搜索属于哪两个区间范围之内
        for (int i = 0; i < myDayTimeList.Count; ++i)
        {
            var time = myDayTimeList[i];
            var timeInt = (int)time;
            // If the markers were 0, 6, 12 and 18, dayTime 9 would stop at 12, giving from 6, to
            // 12 and t = (9 − 6) / (12 − 6) = 0.5. The first marker must not exceed any day time
            // passed in, or i − 1 would be −1.
            if (dayTime < timeInt)
            {
                dayTimeFrom = myDayTimeList[i - 1];
                dayTimeTo = myDayTimeList[i];
                var dayTimeFromInt = (int)dayTimeFrom;
                dayTimeT = (dayTime - dayTimeFromInt) / (timeInt - dayTimeFromInt);
                foundDayTime = true;
                break;
            }
        }

        // Past the last marker, the span wraps to the first marker. With a last marker at 18,
        // dayTime 21 gives t = (21 − 18) / (24 − 18) = 0.5.
        if (!foundDayTime)
        {
            dayTimeFrom = myDayTimeList[myDayTimeList.Count - 1];
            dayTimeTo = myDayTimeList[0];
            var dayTimeFromInt = (int)dayTimeFrom;
            dayTimeT = (dayTime - dayTimeFromInt) / (24 - dayTimeFromInt);
        }

        AnimationCurve curve = null;
        // Each span's curve is chosen by its starting marker. Any other marker logs an error and
        // leaves t linear.
        switch (dayTimeFrom)
        {
            case MyLightDayTime.MidNight:
                curve = myMidNightToMorningCurve;
                break;
            case MyLightDayTime.Morning:
                curve = myMorningToMidDayCurve;
                break;
            case MyLightDayTime.MidDay:
                curve = myMidDayToDuskCurve;
                break;
            case MyLightDayTime.Dusk:
                curve = myDuskToMidNightCurve;
                break;
            default:
                LogUtils.Error($"MyLightDayTime not supported:{dayTimeFrom}");
                break;
        }

        if (curve != null)
        {
            dayTimeT = curve.Evaluate(dayTimeT);
        }
        // The weather blend is reshaped by its own curve, independent of the day-time curve.
        if(myWetherSwitchCurve != null)
        {
            wetherT = myWetherSwitchCurve.Evaluate(wetherT);
        }

        OnLightUpdate(dayTimeFrom, dayTimeTo, dayTimeT, wetherFrom, wetherTo, wetherT);
    }
}
