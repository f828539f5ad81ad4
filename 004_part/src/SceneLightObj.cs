/*
 * Drives a scene object from per-weather, per-day-time lighting configs and captures its live
 * state back into them. The generic class subscribes LoadLight to SceneLightCenter's
 * OnLightUpdate. It blends the source and target weather entries across the day-time pair, blends
 * those two results by weather, and passes the result to Load. SafeLight runs the other way,
 * finding or creating the entry for a weather and day time and letting Safe fill it from the live
 * component.
 */
using System.Collections.Generic;
using UnityEngine;

public class SceneLightObj : MonoBehaviour
{
    /// <summary>
    /// A non-generic base, so callers can drive any light object without knowing its config type;
    /// both methods do nothing here.
    /// </summary>
    public virtual void LoadLight(MyLightDayTime dayTimeFrom, MyLightDayTime dayTimeTo, float dayTimeT, MyLightWether wetherFrom, MyLightWether wetherTo, float wetherT)
    {
    }

    public virtual void SafeLight(MyLightWether wether, MyLightDayTime dayTime)
    {

    }
}

public class SceneLightObj<T> : SceneLightObj where T : SceneLightCfgDay, new()
{
    public List<T> myCfgList = new List<T>();

    private void Start()
    {
        SceneLightCenter.Instance.OnLightUpdate += LoadLight;
    }

    private void OnDestroy()
    {
        if (SceneLightCenter.Instance != null)
        {
            SceneLightCenter.Instance.OnLightUpdate -= LoadLight;
        }
    }

    public override void LoadLight(MyLightDayTime dayTimeFrom, MyLightDayTime dayTimeTo, float dayTimeT, MyLightWether wetherFrom, MyLightWether wetherTo, float wetherT)
    {
        // Both weathers need an entry in myCfgList, since FindCfgDay returns null when none
        // matches.
        var fromDay = FindCfgDay(wetherFrom);
        var toDay = FindCfgDay(wetherTo);
        var fromCfg = fromDay.CalcLightCfg(dayTimeFrom, dayTimeTo, dayTimeT);
        var toCfg = toDay.CalcLightCfg(dayTimeFrom, dayTimeTo, dayTimeT);
        var cfg = SceneLightCfg.Lerp(fromCfg, toCfg, wetherT);
        Load(cfg);
    }

    protected virtual void Load(SceneLightCfg cfg)
    {
    }

    SceneLightCfgDay FindCfgDay(MyLightWether wether)
    {
        // Searches in list order, so with repeated weathers the first entry is used.
        foreach (var cfgDay in myCfgList)
        {
            if (cfgDay.myWether == wether)
            {
                return cfgDay;
            }
        }

        return null;
    }

    public override void SafeLight(MyLightWether wether, MyLightDayTime dayTime)
    {
        var cfgDay = FindCfgDay(wether);
        if (cfgDay == null)
        {
            var newDay = new T();
            newDay.myWether = wether;
            cfgDay = newDay;
            myCfgList.Add(newDay);
        }

        var cfg = cfgDay.Find(dayTime);
        if (cfg == null)
        {
            cfg = cfgDay.CreateCfg(dayTime);
        }

        Safe(cfg);
    }

    protected virtual void Safe(SceneLightCfg cfg)
    {
    }
}
