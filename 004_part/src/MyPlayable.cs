/*
 * A playable starts in Stop. Play initializes it once, registers it with MyPlayableCenter and runs
 * a zero-length first frame. ProcessFrame then advances speed-scaled Time, calls the subclass hook
 * and fires time triggers in order. PostProcessFrame turns the fade-out and end flags into
 * DoFadeOut and DoStop, so status moves from FadeIn or Play to FadeOut to Stop. Stop only sets
 * flags; the change takes effect in the next PostProcessFrame.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Playable是对象中可以播放的演出单元，包括动画、特效、声音等。
/// 一个播放单元管理与它相关的一切功能
/// 
/// Playable本身不包含任何实质性播放流程的逻辑，只定义接口，它的作用类似于播放列表，监听播放器的流程，
/// 记录编辑器下与指定播放器相关的配置，并提供给播放器
/// 
/// 1、基于时间轴，通过时间点来安排每时间点的播放元素
/// 2、Playable具有开始、过程、结束三个阶段
/// 3、淡入淡出通过与相关播放元素的通过协作实现
///     a>  effect 通过shader淡入淡出
///     b>  camera动作 通过weight融合
///     c>  角色动作片段 通过weight融合
/// 4、播放器通过对playable的控制来实现播放流程，播放器还需要具备根据权重安排优先级的能力
/// </summary>
public class MyPlayable : MonoBehaviour
{
    // 初始化时动态设置 不需要写在prefab中
    public GameObject mySource;
    public GameObject myTarget;
    public Component myApplyComponent;
    
    public enum PlayableStatus
    {
        Play,
        Stop,
        FadeOut,
        FadeIn
    }
    public PlayableStatus myStatus { get; set; } = PlayableStatus.Stop;
    /// <summary>
    /// 淡入时长，该阶段触发器（如随着时间播放的触发器）将生效
    /// </summary>
    [Tooltip("淡入时长")]
    public float myFadeInDuration;
    /// <summary>
    /// 淡出时长
    /// 1、当动画未结束时淡出，池子中的生命周期将会停止判定，
    /// 2、如果当前动画时长为无限，则这时如果淡出将会遵守设定时长
    /// 3、如果为正常的结束，则淡出时长不会生效
    /// </summary>
    [Tooltip("淡出时长")]
    public float myFadeOutDuration;
    public float Time { get; set; }

    [Tooltip("随着时间播放的触发器")]
    public List<MyPlayableTriggerTimeCfg> myTriggerList;
    [Tooltip("在playable淡出时触发的触发器，如果未淡出直接销毁也会触发")]
    public List<MyPlayableTrigger> myFadeoutTrigerList;
    [Tooltip("在playable结束时触发的触发器")]
    public List<MyPlayableTrigger> myEndTrigerList;
    [Tooltip("播放结束时是否销毁本GameObject")]
    public bool myEndDestroy = true;
    public float mySpeed = 1f;
    public bool myInited { get; set; }

    public event Action<MyPlayable> OnInit;
    public event Action<MyPlayable> OnPlay;
    public event Action<MyPlayable> OnStop;
    public event Action<MyPlayable,float> OnFadeOut;
    float myScaledDeltaTime;
    protected bool myShouldFadeout;
    protected bool myShouldEnd;
    float myFadeOutStartTime;
    /// <summary>
    /// 0表示未在淡出中 大于0表示已淡出的时长
    /// </summary>
    float myFadeOutTime;
    Vector3? myTargetPos;
    bool myIsTmpTargetObj;
    /// <summary>
    /// playable管理器管理的融合权重，管理器会将不同playable进行融合，指导表现
    /// </summary>
    public float myManagedWeight { get; set; }

    public MySkill myParentSkill { get; set; }
    public Dictionary<string,object> myParam { get; set; }
    /// <summary>
    /// mySpeed is multiplied, not assigned. A prefab speed of 1 with speed 2 gives 2, and calling
    /// Init twice gives 4.
    /// </summary>
    public virtual void Init(GameObject source, Vector3 targetPos,float speed=1f, MySkill parentSkill = null, Dictionary<string,object> param=null)
    {
        mySource = source;
        // Only the position is stored; Init() creates a temporary target object from it later.
        myTargetPos = targetPos;
        mySpeed *= speed;
        myParentSkill = parentSkill;
        myParam = param;
    }
    public virtual void Init(GameObject source, GameObject target,float speed =1f, MySkill parentSkill = null, Dictionary<string, object> param=null)
    {
        mySource = source;
        myTarget = target;
        mySpeed *= speed;
        myParentSkill = parentSkill;
        myParam = param;
    }

    /// <summary>
    /// 初始化，在播放前调用，需要设置source和target之后再调用
    /// </summary>
    protected void Init()
    {
        // Later plays skip trigger sorting, OnInit and InitImpl.
        if(myInited)
        {
            return;
        }

        myInited = true;

        // A temporary object stands in for a target given only as a position, and OnDestroy
        // destroys it.
        if(myTargetPos!=null && myTarget==null)
        {
            myIsTmpTargetObj = true;
            myTarget = new GameObject("tmpTargetObj");
            myTarget.transform.position = myTargetPos.Value;
        }

        Time = 0;
        // The float difference is scaled by 10000 and truncated, so times closer than 0.0001
        // compare equal (0.5 against 0.2 gives 3000). ProcessFrame relies on ascending order
        // because it stops at the first trigger later than Time.
        myTriggerList.Sort((MyPlayableTriggerTimeCfg l, MyPlayableTriggerTimeCfg r) => { return (int)(10000 * (l.myTime - r.myTime)); });

        // OnInit runs before InitImpl, so listeners such as ApplyBySourceEquip can set
        // myApplyComponent before the subclass reads it.
        OnInit?.Invoke(this);
        InitImpl();
    }

    protected virtual void InitImpl()
    {

    }

    protected virtual void OnDestroy()
    {
        if(myIsTmpTargetObj)
        {
            Destroy(myTarget);
        }

        // DoStop has already removed a stopped playable, so only a playable still running is
        // removed here.
        if (myStatus != PlayableStatus.Stop && MyPlayableCenter.Instance != null)
        {
            MyPlayableCenter.Instance.RemovePlayable(this, myApplyComponent);
        }
    }

    public void Play()
    {
        if (myStatus != PlayableStatus.Stop)
        {
            return;
        }

        // A fade-in of zero or less starts straight in Play.
        if(myFadeInDuration<=0)
        {
            myStatus = PlayableStatus.Play;
        }else
        {
            myStatus = PlayableStatus.FadeIn;
        }

        Init();
        OnPlay?.Invoke(this);
        MyPlayableCenter.Instance.RegisterPlayable(this,myApplyComponent);
        PlayImpl();

        // Without an apply component, a zero-length frame runs here so that triggers at time 0
        // fire and any flags are handled at once.
        if (myApplyComponent != null)
        {
            MyPlayableCenter.Instance.UpdateByApply(myApplyComponent, 0);
        }else
        {
            ProcessFrame(0);
            PostProcessFrame();
        }
    }

    protected virtual void PlayImpl()
    {

    }
    /// <summary>
    /// With immediate set, the fade-out stage is skipped and the playable ends in the next
    /// PostProcessFrame.
    /// </summary>
    public virtual void Stop(bool immediate=false)
    {
        if(myStatus == PlayableStatus.Stop)
        {
            return;
        }
        if(immediate)
        {
            myShouldEnd = true;
        }else
        {
            myShouldFadeout = true;
        }
    }

    void DoStop()
    {
        if (myStatus == PlayableStatus.Stop)
        {
            return;
        }
        // Each end trigger runs in its own try block, so one that throws does not keep the rest
        // from running.
        for (int i = 0; i < myEndTrigerList.Count; i++)
        {
            try
            {
                myEndTrigerList[i].Play(this);
            }
            catch (Exception e)
            {
                Common.LogUtils.Exception(e, string.Format("MyPlayable End trigger exception, name:{0} triggerIndex:{1}",gameObject.name,i));
            }

        }
        // Counters and flags are reset so the object can play again when myEndDestroy is off.
        Time = 0;
        myScaledDeltaTime = 0;
        myShouldEnd = false;
        myShouldFadeout = false;
        myFadeOutTime = 0;
        myTriggerIndex = 0;
        MyPlayableCenter.Instance.RemovePlayable(this,myApplyComponent);
        StopImpl();
        // Status becomes Stop before OnStop is raised, so listeners see it stopped and OnDestroy
        // does not remove it a second time.
        myStatus = PlayableStatus.Stop;
        OnStop?.Invoke(this);
        if(myEndDestroy)
        {
            Destroy(gameObject);
        }
    }
    protected virtual void StopImpl()
    {

    }
    /// <summary>
    /// Holds the frame in which ProcessFrame last ran; PostProcessFrame acts only in that same
    /// frame.
    /// </summary>
    protected int myFrame;
    void DoFadeOut()
    {
        // Requests made while already fading out or stopped are ignored.
        if(myStatus!=PlayableStatus.Play && myStatus!=PlayableStatus.FadeIn)
        {
            return;
        }

        for (int i = 0; i < myFadeoutTrigerList.Count; i++)
        {
            try
            {
                myFadeoutTrigerList[i].Play(this);
            }
            catch (Exception e)
            {
                Common.LogUtils.Exception(e, string.Format("MyPlayable Fadeout trigger exception, name:{0} triggerIndex:{1}", gameObject.name, i));
            }

        }

        // A zero fade-out ends the playable in the same PostProcessFrame, because myShouldEnd is
        // checked after DoFadeOut.
        if (myFadeOutDuration <= 0)
        {
            myShouldEnd = true;
            return;
        }

        myStatus = PlayableStatus.FadeOut;
        // The start time is kept so the fade-out weight begins from the fade-in weight reached at
        // that moment.
        myFadeOutStartTime = Time;
        myFadeOutTime = 0;
        FadeOutImpl();
        OnFadeOut?.Invoke(this, myFadeOutDuration);
    }

    protected virtual void FadeOutImpl()
    {

    }

    /// <summary>
    /// 获取自期望的权重，一个时间点融合的对象可能有很多，管理器根据每个对象提供的权重融合加权得到最后的结果
    /// </summary>
    /// <returns></returns>
    public float GetPreferWeight()
    {
        if (myStatus == PlayableStatus.FadeOut)
        {
            return GetFadeOutWeight(myFadeOutStartTime, myFadeOutTime);
        }
        else
        {
            return GetFadeInWeight(Time);
        }
    }

    protected virtual float GetFadeInWeight(float time)
    {
        if (myFadeInDuration <= 0 || time >= myFadeInDuration)
        {
            return 1;
        }
        // For example, a fade-in of 0.5 at time 0.2 gives a weight of 0.4.
        return time / myFadeInDuration;
    }

    protected virtual float GetFadeOutWeight(float startTime, float time)
    {
        
        float startWeight = GetFadeInWeight(startTime);
        // 这里不会传入time>出动时长的情况，因为外部会检测，一旦达到结束时间将直接销毁，不会出现权重小于0的情况
        // 所以不需要做边界检查
        return Mathf.Max(0, startWeight * (1 - time / myFadeOutDuration));
    }

    public void ProcessFrame(float deltaTime)
    {
        myFrame = UnityEngine.Time.frameCount;
        // Speed scales Time, but the fade-out timer below adds the unscaled deltaTime, so a
        // fade-out always lasts myFadeOutDuration.
        myScaledDeltaTime = deltaTime * mySpeed;
        // While fading out, Time still advances but the duration check and time triggers are
        // skipped.
        if (myStatus == PlayableStatus.FadeOut)
        {
            Time += myScaledDeltaTime;
            ProcessFrameImpl(myScaledDeltaTime);
            myFadeOutTime += deltaTime;

            if (myFadeOutTime >= myFadeOutDuration)
            {
                myShouldEnd = true;
            }
            OnProcess?.Invoke(this, myScaledDeltaTime);
            return;
        }

        float duration = GetDuration();
        // The last frame is clipped to the duration. With a duration of 2, Time 1.9 and a scaled
        // delta of 0.3, the step becomes 0.1 and Time lands on 2.
        if(IsFixDuration() && Time + myScaledDeltaTime >= duration)
        {
            myScaledDeltaTime = duration - Time;
            Time = duration;
            //最后一帧补完
            ProcessFrameImpl(myScaledDeltaTime);
            myShouldFadeout = true;
        }else
        {
            Time += myScaledDeltaTime;
            if (myStatus == PlayableStatus.FadeIn && Time >= myFadeInDuration)
            {
                myStatus = PlayableStatus.Play;
            }
            // If ProcessFrameImpl returns true it requests a fade-out; the OR keeps any earlier
            // request.
            myShouldFadeout = myShouldFadeout || ProcessFrameImpl(myScaledDeltaTime);
        }
        
        // The scan resumes at myTriggerIndex, so each trigger fires once. The index moves on
        // before Play, so a trigger that throws is not retried.
        for (int i= myTriggerIndex;i<myTriggerList.Count;i++)
        {
            var item = myTriggerList[i];
            if (item.myTime > Time)
            {
                break;
            }
            try
            {
                myTriggerIndex++;
                item.myTrigger.Play(this);
            }
            catch (Exception e)
            {
                Common.LogUtils.Exception(e, "MyPlayable Time trigger exception, name:{0} triggerIndex:{1}", gameObject.name, i);
            }
        }
        OnProcess?.Invoke(this,myScaledDeltaTime);
    }

    protected virtual bool ProcessFrameImpl(float deltaTime)
    {
        return false;
    }
    int myTriggerIndex;
    public void PostProcessFrame()
    {
        // Resetting myFrame makes a second call in the same frame do nothing.
        if(myFrame!=UnityEngine.Time.frameCount)
        {
            return;
        }
        myFrame = 0;
        if(myStatus == PlayableStatus.FadeOut)
        {
            PostProcessFrameImpl(myScaledDeltaTime);
        }else
        {
            // For fixed durations the hook's return value is ignored, because reaching the
            // duration already requests the fade-out.
            if(IsFixDuration())
            {
                PostProcessFrameImpl(myScaledDeltaTime);
            }else
            {
                myShouldFadeout = myShouldFadeout || PostProcessFrameImpl(myScaledDeltaTime);
            }
            
            if (myShouldFadeout)
            {
                DoFadeOut();
            }
        }

        OnPostProcess?.Invoke(this, myScaledDeltaTime);
        if (myShouldEnd)
        {
            DoStop();
        }
    }
    protected virtual bool PostProcessFrameImpl(float deltaTime)
    {
        return false;
    }

    /// <summary>
    /// 获取总时长
    /// 如果小于0，代表将持续下去，直到由外部指定明确的时间
    /// </summary>
    /// <returns></returns>
    public virtual float GetDuration()
    {
        // Zero counts as a fixed length, so the first ProcessFrame reaches it and requests a
        // fade-out.
        return 0;
    }

    public bool IsFixDuration()
    {
        float duration = GetDuration();
        // A negative or positive-infinite duration is open-ended, so the playable runs until it is
        // stopped or a hook requests a fade-out.
        return (duration >= 0) && !float.IsPositiveInfinity(duration);
    }

    public delegate void ProcessDel(MyPlayable playable,float deltaTime);

    public event ProcessDel OnProcess;
    public event ProcessDel OnPostProcess;

    /// <summary>
    /// Returns null when there is no parameter dictionary or the key is absent.
    /// </summary>
    public object TryGetParam(string key)
    {
        if(myParam ==null )
        {
            return null;
        }
        myParam.TryGetValue(key, out object obj);
        return obj;
    }
}
