/*
 * Defines lighting presets keyed by time of day and how to blend them. Each SceneLightCfg subclass
 * captures settings for one target: URP Bloom, a 2D light or Split Toning. Each subclass has
 * ReadFrom, WriteTo and a field-wise _Lerp. SceneLightCfgDay<T> holds one weather's keyframes,
 * finds them by day time and blends two of them. Its arguments match the markers and t that
 * SceneLightCenter's OnLightUpdate supplies. The empty Day subclasses fix T for each target.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Experimental.Rendering.Universal;
using UnityEngine.Rendering.Universal;

/// <summary>
/// 全局光照设置
/// </summary>
[Serializable]
public class SceneLightCfg
{
    public MyLightDayTime myDayTime;

    /// <summary>
    /// Dispatches on the left config's runtime type, so l must not be null; the base _Lerp returns
    /// null.
    /// </summary>
    public static SceneLightCfg Lerp(SceneLightCfg l, SceneLightCfg r, float t)
    {
        return l._Lerp(r, t);
    }

    /// <summary>
    /// Overrides cast r to their own type and blend field by field. Mathf.Lerp and Color.Lerp clamp
    /// t to 0..1.
    /// </summary>
    public virtual SceneLightCfg _Lerp(SceneLightCfg r, float t)
    {
        return null;
    }
}

[Serializable]
public class SceneLightCfgDay
{
    /// <summary>
    /// The weather these keyframes belong to.
    /// </summary>
    public MyLightWether myWether;

    /// <summary>
    /// 计算光线配置, 只有外置参数符合当前配置类型时才起作用
    /// </summary>
    public virtual SceneLightCfg CalcLightCfg(MyLightDayTime from, MyLightDayTime to, float t)
    {
        // The base class returns null from every member; SceneLightCfgDay<T> supplies the lookups.
        return null;
    }

    public virtual SceneLightCfg Find(MyLightDayTime time)
    {
        return null;
    }

    public virtual SceneLightCfg CreateCfg(MyLightDayTime dayTime)
    {
        return null;
    }
}

[Serializable]
public class SceneLightCfgDay<T> : SceneLightCfgDay where T : SceneLightCfg, new()
{
    public List<T> myCfgList = new List<T>();

    public override SceneLightCfg CalcLightCfg(MyLightDayTime from, MyLightDayTime to, float t)
    {
        // Both day times need a keyframe in myCfgList, because Find yields null for a missing one.
        var cfgFrom = Find(from);
        var cfgTo = Find(to);
        // The as T cast keeps the blended subclass instance, and a result of any other type
        // becomes null.
        return SceneLightCfg.Lerp(cfgFrom, cfgTo, t) as T;
    }

    public override SceneLightCfg Find(MyLightDayTime time)
    {
        // A linear scan returns the first match, so with duplicate day times the earliest added
        // wins.
        foreach (T cfg in myCfgList)
        {
            if (cfg.myDayTime == time)
            {
                return cfg;
            }
        }
        return null;
    }

    public override SceneLightCfg CreateCfg(MyLightDayTime dayTime)
    {
        var cfg = new T
        {
            myDayTime = dayTime
        };
        // Appends even when that day time already has a keyframe, and Find keeps returning the
        // older one.
        myCfgList.Add(cfg);
        return cfg;
    }
}

[Serializable]
public class SceneLightCfgBloom : SceneLightCfg
{
    public float myThreshold;
    public float myIntensity;
    public float myScatter;

    public Color myTint;

    public float myDirtIntensity;

    public void ReadFrom(Bloom bloom)
    {
        // ReadFrom and WriteTo copy the same five values, so reading and then writing leaves the
        // Bloom unchanged.
        myThreshold = bloom.threshold.value;
        myIntensity = bloom.intensity.value;
        myScatter = bloom.scatter.value;
        myTint = bloom.tint.value;
        myDirtIntensity = bloom.dirtIntensity.value;
    }

    public void WriteTo(Bloom bloom)
    {
        bloom.threshold.value = myThreshold;
        bloom.intensity.value = myIntensity;
        bloom.scatter.value = myScatter;
        bloom.tint.value = myTint;
        bloom.dirtIntensity.value = myDirtIntensity;
    }

    public override SceneLightCfg _Lerp(SceneLightCfg to, float t)
    {
        // to must be a SceneLightCfgBloom, otherwise other is null.
        var other = to as SceneLightCfgBloom;
        var cfg = new SceneLightCfgBloom();
        cfg.myThreshold = Mathf.Lerp(myThreshold, other.myThreshold, t);
        cfg.myIntensity = Mathf.Lerp(myIntensity, other.myIntensity, t);
        cfg.myScatter = Mathf.Lerp(myScatter, other.myScatter, t);
        // Color.Lerp blends the RGBA channels separately.
        cfg.myTint = Color.Lerp(myTint, other.myTint, t);
        cfg.myDirtIntensity = Mathf.Lerp(myDirtIntensity, other.myDirtIntensity, t);
        return cfg;
    }
}

[Serializable]
public class SceneLightCfgDayBloom : SceneLightCfgDay<SceneLightCfgBloom>
{
}

[Serializable]
public class SceneLightCfgLight : SceneLightCfg
{
    public Color myColor;
    public float myIntensity;
    public float myPointInnerRadius;
    public float myPointOuterRadius;

    public void ReadFrom(Light2D light)
    {
        myColor = light.color;
        myIntensity = light.intensity;
        // Radii are read only from point lights; for other types the fields keep their earlier
        // values.
        if(light.lightType == Light2D.LightType.Point)
        {
            myPointInnerRadius = light.pointLightInnerRadius;
            myPointOuterRadius = light.pointLightOuterRadius;
        }
    }

    public void WriteTo(Light2D light)
    {
        // Intensity under 0.01 disables the light and leaves its other settings as they were.
        // Example: blending 0 and 0.5 at t 0.01 gives 0.005 and turns the light off.
        if(myIntensity < 0.01)
        {
            light.enabled = false;
            return;
        }
        // The light is re-enabled on every write above the threshold.
        light.enabled = true;
        light.color = myColor;
        light.intensity = myIntensity;
        // Radii are written only to point lights, mirroring ReadFrom.
        if (light.lightType == Light2D.LightType.Point)
        {
            light.pointLightInnerRadius = myPointInnerRadius;
            light.pointLightOuterRadius = myPointOuterRadius;
        }
    }

    public override SceneLightCfg _Lerp(SceneLightCfg to, float t)
    {
        var other = to as SceneLightCfgLight;
        var cfg = new SceneLightCfgLight();
        cfg.myColor = Color.Lerp(myColor, other.myColor, t);
        cfg.myIntensity = Mathf.Lerp(myIntensity, other.myIntensity, t);
        cfg.myPointInnerRadius = Mathf.Lerp(myPointInnerRadius, other.myPointInnerRadius, t);
        cfg.myPointOuterRadius = Mathf.Lerp(myPointOuterRadius, other.myPointOuterRadius, t);
        return cfg;
    }
}

[Serializable]
public class SceneLightCfgDayLight : SceneLightCfgDay<SceneLightCfgLight>
{
}

[Serializable]
public class SceneLightCfgSplitToning : SceneLightCfg
{
    public Color myShadows;
    public Color myHightlights;
    public float myBalance;

    public void ReadFrom(SplitToning toning)
    {
        myShadows = toning.shadows.value;
        myHightlights = toning.highlights.value;
        myBalance = toning.balance.value;
    }

    public void WriteTo(SplitToning toning)
    {
        toning.shadows.value = myShadows;
        toning.highlights.value = myHightlights;
        toning.balance.value = myBalance;
    }

    public override SceneLightCfg _Lerp(SceneLightCfg to, float t)
    {
        // to must be a SceneLightCfgSplitToning, otherwise other is null.
        var other = to as SceneLightCfgSplitToning;
        var cfg = new SceneLightCfgSplitToning();
        cfg.myShadows = Color.Lerp(myShadows, other.myShadows, t);
        cfg.myHightlights = Color.Lerp(myHightlights, other.myHightlights, t);
        cfg.myBalance = Mathf.Lerp(myBalance, other.myBalance, t);
        return cfg;
    }
}

[Serializable]
public class SceneLightCfgDaySplitToning : SceneLightCfgDay<SceneLightCfgSplitToning>
{
}
