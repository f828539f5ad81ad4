using System.Collections.Generic;
using UnityEngine;


/// <summary>
/// Builds its own UIEffectList at runtime by copying the tweeners from myPrefab, so many objects
/// can share one effect definition.
/// </summary>
public class UIEffectListPrefab : MonoBehaviour
{
    public GameObject myPrefab;

    private UIEffectList myEffect;


    /// <summary>
    /// Throws if read before Awake has created myEffect.
    /// </summary>
    public float myTime
    {
        get { return myEffect.myTime; }
    }

    private void Awake()
    {
        // Removes any previous effect and its tweeners so repeated setup does not stack duplicate
        // components.
        if (myEffect != null)
        {
            foreach (var t in myEffect.myTweenerList)
            {
                if (t != null)
                {
                    Destroy(t);
                }
            }
            Destroy(myEffect);
        }

        myEffect = gameObject.AddComponent<UIEffectList>();
        var prefab = myPrefab.GetComponent<UIEffectList>();
        myEffect.myTime = prefab.myTime;
        foreach (var t in prefab.myTweenerList)
        {
            // Adds a tweener of the same concrete type, then copies its settings across.
            UGUITweener tw = gameObject.AddComponent(t.GetType()) as UGUITweener;
            t.CopyTo(tw);
            myEffect.myTweenerList.Add(tw);
        }
    }

    /// <summary>
    /// Manually activate the tweening process, reversing it if necessary;
    /// 这个方法可以帮你播放一个之前执行过的Tween，性能很好，激活在当前的位置播放
    /// </summary>
    public void PlayForward()
    {
        if (myEffect != null)
            myEffect.PlayForward();
    }

    /// <summary>
    /// Manually activate the tweening process, reversing it if necessary;
    /// 这个方法可以帮你播放一个之前执行过的Tween，性能很好，激活在当前的位置播放
    /// </summary>
    public void PlayReverse()
    {
        if (myEffect != null)
            myEffect.PlayReverse();
    }

    /// <summary>
    /// Set the tweening factor to 0 and keep it disabled.
    /// </summary>
    public void ResetToStart()
    {
        if (myEffect != null)
            myEffect.ResetToStart();
    }

    /// <summary>
    /// Set the tweening factor to 1 and keep it disabled.
    /// </summary>
    public void ResetToEnd()
    {
        if (myEffect != null)
            myEffect.ResetToEnd();
    }

    /// <summary>
    /// Stop the tweening process, reverting to a disabled state without affecting the current value
    /// </summary>
    public void Stop()
    {
        if (myEffect != null)
            myEffect.Stop();
    }
}
