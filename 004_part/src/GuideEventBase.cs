/*
 * Base for one guide step: the manager asks NeedGuide, then calls RegisterGuide and Run, and waits
 * until NotifyGuideFinish raises OnFinished. The Registered flag lets OnDestroy undo a
 * registration that was never ended.
 */
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// 引导事件基类。新手引导时会尝试根据此脚本执行引导指示
/// </summary>
public abstract class GuideEventBase : MonoBehaviour
{
    protected CSLeaker __leaker;
    private bool Registered;

    [System.Serializable]
    public class GuideEvent : UnityEvent<GuideEventBase>
    {
    }
    public GuideEvent OnFinished = new GuideEvent();

    protected virtual void Awake()
    {
        __leaker = CSLeaker.Create(this);
    }

    protected virtual void OnDestroy()
    {
        if(Registered)
        {
            UnregisterGuide();
        }
    }

    /// <summary>
    /// 判断是否需要引导。返回true则立即调用Run方法执行引导。
    /// </summary>
    public virtual bool NeedGuide()
    {
        // By default a step is never offered.
        return false;
    }

    public virtual void RegisterGuide()
    {
        Registered = true;
    }

    public virtual void UnregisterGuide()
    {
        Registered = false;
    }

    public virtual void Run()
    {
        
    }
    /// <summary>
    /// 通知引导完成。引导结束时子类务必要调用此方法
    /// </summary>
    public void NotifyGuideFinish()
    {
        // The manager's wait ends only through this event, so a step that never calls it blocks
        // every later step.
        OnFinished.Invoke(this);
        UnregisterGuide();
    }
}
