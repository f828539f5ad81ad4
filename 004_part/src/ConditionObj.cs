/*
 * Shows one set of GameObjects and hides the other according to a bool. True activates
 * myShowOnConditionTrue and deactivates myHideOnConditionTrue, and false does the reverse.
 */
using UnityEngine;

public class ConditionObj : MonoBehaviour
{
    [Tooltip("当条件为真时显示")]
    public GameObject[] myShowOnConditionTrue;

    [Tooltip("当条件为假时显示")]
    public GameObject[] myHideOnConditionTrue;

    void Awake()
    {
    }

    /// <summary>
    /// Both arrays are written on every call, so each call fully sets the visibility of both sets.
    /// </summary>
    public void SetValue(bool value)
    {
        foreach (var go in myShowOnConditionTrue)
        {
            go.SetActive(value);
        }
        foreach (var go in myHideOnConditionTrue)
        {
            go.SetActive(!value);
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
