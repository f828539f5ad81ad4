/*
 * Stores a local position, rotation and scale, copies them from or onto a Transform, and blends
 * two snapshots into a new one.
 */
using UnityEngine;

[System.Serializable]
public class SceneLightCfgTransform : SceneLightCfg
{
    public Vector3 myPosition;
    public Quaternion myRotation;
    public Vector3 myScale;

    public void ReadFrom(Transform ts)
    {
        myPosition = ts.localPosition;
        myRotation = ts.localRotation;
        myScale = ts.localScale;
    }

    public void WriteTo(Transform ts)
    {
        ts.localPosition = myPosition;
        ts.localRotation = myRotation;
        ts.localScale = myScale;
    }

    public override SceneLightCfg _Lerp(SceneLightCfg to, float t)
    {
        var toT = to as SceneLightCfgTransform;
        var res = new SceneLightCfgTransform();
        res.myPosition = Vector3.Lerp(myPosition, toT.myPosition, t);
        // Quaternion.Lerp blends linearly and normalizes the result; all three blends clamp t to
        // 0..1, and to must be a SceneLightCfgTransform.
        res.myRotation = Quaternion.Lerp(myRotation, toT.myRotation, t);
        res.myScale = Vector3.Lerp(myScale, toT.myScale, t);
        return res;
    }
}
