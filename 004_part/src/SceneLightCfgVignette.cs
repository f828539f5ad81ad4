/*
 * Stores the color, center, intensity and smoothness of a URP Vignette override. It copies them
 * from or onto the override's parameter values and blends two snapshots field by field into a new
 * one.
 */
using UnityEngine;
using UnityEngine.Rendering.Universal;

[System.Serializable]
public class SceneLightCfgVignette : SceneLightCfg
{
    public Color myColor;
    public Vector2 myCenter;
    public float myIntensity;
    public float mySmoothnee;

    public void ReadFrom(Vignette vignette)
    {
        myColor = vignette.color.value;
        myCenter = vignette.center.value;
        myIntensity = vignette.intensity.value;
        mySmoothnee = vignette.smoothness.value;
    }

    public void WriteTo(Vignette vignette)
    {
        vignette.color.value = myColor;
        vignette.center.value = myCenter;
        vignette.intensity.value = myIntensity;
        vignette.smoothness.value = mySmoothnee;
    }

    public override SceneLightCfg _Lerp(SceneLightCfg to, float t)
    {
        // to must be a SceneLightCfgVignette; each field blends with t clamped to 0..1, so
        // intensity 0.2 to 0.6 at t 0.25 gives 0.3.
        var toT = to as SceneLightCfgVignette;
        var res = new SceneLightCfgVignette();
        res.myColor = Color.Lerp(myColor, toT.myColor, t);
        res.myCenter = Vector2.Lerp(myCenter, toT.myCenter, t);
        res.myIntensity = Mathf.Lerp(myIntensity, toT.myIntensity, t);
        res.mySmoothnee = Mathf.Lerp(mySmoothnee, toT.mySmoothnee, t);
        return res;
    }
}
