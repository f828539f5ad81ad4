/*
 * Shows a value as a bar: each setter stores its field and rescales the fill at once, so the
 * fill's x scale is the clamped share of Value within the range. For example, min 0, max 10 and
 * value 4 give an x scale of 0.4.
 */
using UnityEngine;

/// <summary>
/// 用精灵做的进度条：填充条的x缩放等于Value在MinValue和MaxValue之间的比例
/// </summary>
public class SpriteSlider : MonoBehaviour
{
    //填充条，轴心在左端
    public Transform myFill;

    private float myMinValue = 0;
    private float myMaxValue = 1;
    private float myValue;

    public float MinValue
    {
        get { return myMinValue; }
        set { myMinValue = value; UpdateFill(); }
    }

    public float MaxValue
    {
        get { return myMaxValue; }
        set { myMaxValue = value; UpdateFill(); }
    }

    public float Value
    {
        get { return myValue; }
        set { myValue = value; UpdateFill(); }
    }

    private void UpdateFill()
    {
        // An empty range shows an empty bar.
        float ratio = myMaxValue > myMinValue ? Mathf.Clamp01((myValue - myMinValue) / (myMaxValue - myMinValue)) : 0;
        // Only x changes, so the y and z scale set in the scene are kept.
        var scale = myFill.localScale;
        myFill.localScale = new Vector3(ratio, scale.y, scale.z);
    }
}
