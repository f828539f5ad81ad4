/*
 * Moves a MyTransform or a plain Transform from a start attachment point to an end attachment
 * point. The path is either a straight line or the curves of a MyTrack, stretched to fit between
 * the two points. Init picks the transform kind and derives either a fixed duration or a speed.
 * Each frame maps elapsed time to a 0–1 fraction, poses the object, fires the track triggers that
 * fraction has reached, and can hold at the end before reporting completion. Stop can fire the
 * remaining triggers and resets the trigger index.
 */
using Common;
using System;
using System.Collections.Generic;
using UnityEngine;

[MyPlayableApply(typeof(MyTransform), typeof(Transform))]
public class MyPlayableTrack : MyPlayable
{
    /// <summary>
    /// 轨迹速度
    /// </summary>
    [Tooltip("轨迹速度")]
    public float myTrackSpeed = 1f;
    /// <summary>
    /// 如果为空，则是一米每秒的直线轨迹
    /// </summary>
    [Tooltip("如果为空，则是一米每秒的直线轨迹")]
    public MyTrack myTrack;

    /// <summary>
    /// true：在不同距离下，轨迹时间不变，false：在不同距离下，轨迹速度不变
    /// </summary>
    [Tooltip("true：在不同距离下，轨迹时间不变，false：在不同距离下，轨迹速度不变")]
    public bool myFixDuration;

    /// <summary>
    /// 轨迹起点
    /// </summary>
    [Tooltip("轨迹起点")]
    public AttachPosCfg myStartAttachPos = new AttachPosCfg(true);
    /// <summary>
    /// 轨迹终点
    /// </summary>
    [Tooltip("轨迹终点")]
    public AttachPosCfg myEndAttachPos = new AttachPosCfg(false);
    /// <summary>
    /// 是否每帧更新目标点的位置
    /// </summary>
    [Tooltip("是否每帧更新目标点的位置")]
    public bool myFollowTarget;

    /// <summary>
    /// 飞行物的额外缩放系数
    /// </summary>
    [Tooltip("飞行物的额外缩放系数")]
    public float myAdditionScale = 1f;

    /// <summary>
    /// 轨迹在x,y,z轴上，根据起点和终点进行幅度缩放的系数
    /// </summary>
    [Tooltip("轨迹在x,y,z轴上，根据起点和终点进行幅度缩放的系数")]
    public Vector3 myRangeScale = Vector3.one;
    /// <summary>
    /// 轨迹结束后停留在结束位置多久
    /// </summary>
    [Tooltip("轨迹结束后停留在结束位置多久")]
    public float myTrackEndStopTime;

    /// <summary>
    /// 是否保持Y周始终向上（旋转只启用Yaw）
    /// </summary>
    [Tooltip("是否保持Y周始终向上（旋转只启用Yaw）")]
    public bool myHeadUp;

    /// <summary>
    /// 配置为true，则在stop的时候把所有未触发的trackTrigger都触发掉
    /// </summary>
    [Tooltip("配置为true，则在stop的时候把所有未触发的trackTrigger都触发掉")]
    public bool myTrackTriggerReliable = true;

    public bool myUseTrackRotation = true;
    public bool myUseTrackScale = true;

    /// <summary>
    /// 随着轨迹百分比播放的触发器
    /// </summary>
    [Tooltip("随着轨迹百分比播放的触发器")]
    public List<MyPlayableTriggerTimeCfg> myTrackTriggerList;

    /// <summary>
    /// Set in Init, where the one not used by the chosen mode stays -1. In speed mode UpdateEndPos
    /// later fills the duration.
    /// </summary>
    float myRealTrackSpeed = -1;
    float myDuration = -1;

    MyTransform myEcTransform;
    Transform myTransform;
    Vector3 myStartPos;
    Vector3 myEndPos;
    Vector3 myDir;
    float myDist;
    /// <summary>
    /// Index of the next trigger to fire. The walk stops at the first entry whose fraction is not
    /// yet reached, so an entry listed before a smaller fraction holds back the entries after it.
    /// </summary>
    int myTrackTriggerIndex;

    Vector3 myInitialPos;
    Quaternion myInitialRot;
    Vector3 myInitialScale;
    /// <summary>
    /// Elapsed time at which the end-hold began; 0 means the path is still running.
    /// </summary>
    float myEndStopStartTime;
    protected override void InitImpl()
    {
        myEcTransform = myApplyComponent as MyTransform;
        if (myEcTransform == null)
        {
            myTransform = myApplyComponent as Transform;
        }
        CalcInitialDurationSpd(out myDuration, out myRealTrackSpeed);

        if (myFadeInDuration > 0)
        {
            myInitialPos = myEcTransform != null ? myEcTransform.Position : myTransform.position;
            myInitialRot = myEcTransform != null ? myEcTransform.Rotation : myTransform.rotation;
            myInitialScale = myEcTransform != null ? myEcTransform.Scale : myTransform.localScale;
        }
    }

    /// <summary>
    /// Exactly one output is set. With a fixed duration, the time is the MyTrack length divided by
    /// myTrackSpeed, or 10 / myTrackSpeed without a track. Otherwise a speed is set: myTrackSpeed
    /// as it is without a track, or 10 × myTrackSpeed / track length. For example, length 2 and
    /// speed 1 give 5 units per second, so a 20-unit distance later takes 4 seconds.
    /// </summary>
    public void CalcInitialDurationSpd(out float duration, out float speed)
    {
        duration = -1;
        speed = -1;
        if(myTrack == null)
        {
            if (myFixDuration)
            {
                duration = 10f / myTrackSpeed;
            }
            else
            {
                speed = myTrackSpeed;
            }
        }
        else
        {
            if (myFixDuration)
            {
                duration = myTrack.GetDuration() / myTrackSpeed;
            }
            else
            {
                speed = 10f * myTrackSpeed / myTrack.GetDuration();
            }
        }
    }

    protected override void PlayImpl()
    {
        myStartPos = myStartAttachPos.CalcPos(this);
        if (!myFollowTarget)
        {
            UpdateEndPos();
        }
    }

    /// <summary>
    /// If the end object is gone, TryCalcPos fails and the last known end position is kept. In
    /// speed mode the duration is distance over speed, floored at 0.00001 so that Time / myDuration
    /// has a positive divisor even when start and end coincide.
    /// </summary>
    void UpdateEndPos()
    {
        if (myEndAttachPos.TryCalcPos(this, out var realEndPos))
        {
            myEndPos = realEndPos;
        }
        var delta = myEndPos - myStartPos;
        myDir = delta.normalized;
        myDist = delta.magnitude;
        if(!myFixDuration)
        {
            myDuration = myDist / myRealTrackSpeed;
            myDuration = Mathf.Max(0.00001f, myDuration);
        }
    }

    void CalcPos(float t, out Vector3 pos, out Quaternion rot, out Vector3 scale)
    {
        if (myTrack == null)
        {
            if(myDuration == 0)
            {
                pos = myEndPos;
            }
            else
            {
                pos = Vector3.Lerp(myStartPos, myEndPos, t);
            }
            rot = Quaternion.LookRotation(myDir);
            scale = Vector3.one;
        }
        else
        {
            // The 0–1 fraction is stretched to the MyTrack's own time range; fraction 0.5 on a
            // 2-second track samples time 1.
            float realTime = t * myTrack.GetDuration();
            myTrack.Evaluate(realTime, myStartPos, myEndPos, out pos, out rot, out scale, myRangeScale);
        }
        scale *= myAdditionScale;

        // Keeps only the yaw so the object stays upright; any pitch or roll from the path is
        // dropped.
        if (myHeadUp)
        {
            rot = Quaternion.Euler(0, rot.eulerAngles.y, 0);
        }
    }

    protected override bool ProcessFrameImpl(float deltaTime)
    {
        // Once the end-hold has begun, the pose is left untouched and only the hold check below
        // runs.
        if(myEndStopStartTime == 0)
        {
            if (myFollowTarget)
            {
                UpdateEndPos();
            }

            // Fraction of the path done, clamped at 1: after 1.5 s of a 1 s flight, t is 1 and the
            // object sits at the end.
            float t = Math.Min(1f, Time / myDuration);

            CalcPos(t, out var pos, out var rot, out var scale);
            if (myStatus == PlayableStatus.FadeIn)
            {
                float lerpValue = GetPreferWeight();
                pos = Vector3.Lerp(myInitialPos, pos, lerpValue);
                rot = Quaternion.Lerp(myInitialRot, rot, lerpValue);
                scale = Vector3.Lerp(myInitialScale, scale, lerpValue);
            }
            if (myEcTransform != null)
            {
                myEcTransform.Position = pos;
                if (myUseTrackRotation)
                    myEcTransform.Rotation = rot;
                if (myUseTrackScale)
                    myEcTransform.Scale = scale;
            }
            else
            {
                myTransform.position = pos;
                if (myUseTrackRotation)
                    myTransform.rotation = rot;
                if (myUseTrackScale)
                    myTransform.localScale = scale;
            }

            // Fires every trigger whose fraction is at or below t, several in one frame if a large
            // step passed them.
            while (myTrackTriggerIndex < myTrackTriggerList.Count)
            {
                var cfg = myTrackTriggerList[myTrackTriggerIndex];
                if (cfg.myTime > t)
                {
                    break;
                }

                cfg.myTrigger.Play(this);
                myTrackTriggerIndex++;
            }

            if (myTrackEndStopTime > 0 && Time >= myDuration)
            {
                myEndStopStartTime = Time;
            }
        }
        // With no hold, the playable reports done once Time reaches myDuration. With a hold of
        // 0.5, it reports done 0.5 s after the frame that reached the end. A negative hold never
        // reports done here.
        if(myTrackEndStopTime == 0)
        {
            return Time >= myDuration;
        }
        else if (myTrackEndStopTime > 0)
        {
            return myEndStopStartTime > 0 && Time - myEndStopStartTime >= myTrackEndStopTime;
        }

        return false;
    }

    /// <summary>
    /// Clearing the hold time and the trigger index returns this instance to its starting state.
    /// With myTrackTriggerReliable set, the triggers not yet reached fire now, so an early stop
    /// skips none of them.
    /// </summary>
    protected override void StopImpl()
    {
        myEndStopStartTime = 0;
        if (myTrackTriggerReliable)
        {
            while (myTrackTriggerIndex < myTrackTriggerList.Count)
            {
                var cfg = myTrackTriggerList[myTrackTriggerIndex];
                cfg.myTrigger.Play(this);
                myTrackTriggerIndex++;
            }
        }
        myTrackTriggerIndex = 0;
    }

    public override float GetDuration()
    {
        // A negative duration, as in speed mode before Play, or a negative hold both mean there is
        // no fixed length.
        if(myDuration < 0 || myTrackEndStopTime < 0)
        {
            return -1f;
        }
        return myDuration + myTrackEndStopTime;
    }
}
