/*
 * Groups UGUITweener components so a whole set can be driven as one. Each method forwards the same
 * call to every tweener in the list, in list order. myTime is only stored here and is not read by
 * any method in this class.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIEffectList : MonoBehaviour
{
    public List<UGUITweener> myTweenerList = new List<UGUITweener>();

    public float myTime;

    public void PlayForward()
    {
        foreach (var tweener in myTweenerList)
        {
            tweener.PlayForward();
        }
    }

    public void PlayReverse()
    {
        foreach (var tweener in myTweenerList)
        {
            tweener.PlayReverse();
        }
    }

    public void ResetToStart()
    {
        foreach (var tweener in myTweenerList)
        {
            tweener.ResetToStart();
        }
    }

    public void ResetToEnd()
    {
        foreach (var tweener in myTweenerList)
        {
            tweener.ResetToEnd();
        }
    }

    public void Stop()
    {
        foreach (var tweener in myTweenerList)
        {
            // Stopping only disables each tweener component; nothing is reset to its start or end
            // here.
            tweener.enabled = false;
        }
    }

    /// <summary>
    /// Editor context-menu actions that capture the current values into every tweener's range.
    /// </summary>
    [ContextMenu("Set 'From' to current value")]
    public void SetStartToCurrentValue()
    {
        foreach (var tweener in myTweenerList)
        {
            tweener.SetStartToCurrentValue();
        }
    }

    [ContextMenu("Set 'To' to current value")]
    public void SetEndToCurrentValue()
    {
        foreach (var tweener in myTweenerList)
        {
            tweener.SetEndToCurrentValue();
        }
    }
}
