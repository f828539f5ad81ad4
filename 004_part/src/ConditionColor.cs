/*
 * Tints every listed Graphic with one of two colors according to a bool, so a flag can drive the
 * tint from code, a UnityEvent or the context menu items.
 */
using UnityEngine;
using UnityEngine.UI;

public class ConditionColor : MonoBehaviour
{

    [Tooltip("作用的组件")]
    public Graphic[] myApplyObj;

    public Color myConditionTrueColor;
    public Color myConditionFalseColor;

    void Awake()
    {
    }

    /// <summary>
    /// No color is applied at startup; the graphics keep their own color until this is first
    /// called.
    /// </summary>
    public void SetValue(bool value)
    {
        if (value)
        {
            foreach (var e in myApplyObj)
            {
                e.color = myConditionTrueColor;
            }
        }
        else
        {
            foreach (var e in myApplyObj)
            {
                e.color = myConditionFalseColor;
            }
        }
    }

    [ContextMenu("设置true")]
    public void SetValueTrue()
    {
        SetValue(true);
    }

    [ContextMenu("设置false")]
    public void SetValueFalse()
    {
        SetValue(false);
    }
}
