/*
 * Starts a list of child playables at configured delays on this playable's own clock. Init passes
 * this playable's source, target, speed, skill and parameters to every child and records the
 * largest delay. Children with delay zero start in PlayImpl; the others start in the frame whose
 * time step crosses their delay. Once past the largest delay, and when not fixed-duration, it sets
 * myShouldEnd as soon as every child has reached Stop.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class MyPlayableSequence : MyPlayable
{
    [Serializable]
    public class MyPlayableTimeCfg
    {
        public float myTime;
        public MyPlayable myPlayable;
    }

    public List<MyPlayableTimeCfg> myPlayables;

    float myMaxDelay;
    bool myStopped;

    private float myDuration = -1;

    protected override void InitImpl()
    {
        foreach(var cfg in myPlayables)
        {
            cfg.myPlayable.Init(mySource, myTarget, mySpeed, myParentSkill, myParam);
            if(cfg.myTime > myMaxDelay)
            {
                myMaxDelay = cfg.myTime;
            }
        }
    }

    protected override void PlayImpl()
    {
        myStopped = false;
        foreach(var cfg in myPlayables)
        {
            if(cfg.myTime == 0f)
            {
                cfg.myPlayable.Play();
            }
        }
    }

    public override void Stop(bool immediate = false)
    {
        myStopped = true;

        foreach (var cfg in myPlayables)
        {
            if (cfg != null)
            {
                cfg.myPlayable.Stop(immediate);
            }
        }
    }

    protected override bool ProcessFrameImpl(float deltaTime)
    {
        if (myStopped)
        {
            return false;
        }
        foreach (var cfg in myPlayables)
        {
            if(cfg.myTime != 0f)
            {
                // The half-open window from Time minus deltaTime to Time fires each delay exactly
                // once. A delay of 0.3, with frames ending at 0.25 and 0.35, starts only in the
                // second frame.
                if(cfg.myTime > Time - deltaTime && cfg.myTime <= Time)
                {
                    cfg.myPlayable.Play();
                }
            }
        }
        return false;
    }

    protected override bool PostProcessFrameImpl(float deltaTime)
    {
        if(!IsFixDuration() && Time > myMaxDelay)
        {
            foreach (var cfg in myPlayables)
            {
                if(cfg.myPlayable != null && cfg.myPlayable.myStatus != PlayableStatus.Stop)
                {
                    return false;
                }
            }
            myShouldEnd = true;
            return false;
        }
        return false;
    }

    public override float GetDuration()
    {
        return myDuration;
    }
}
