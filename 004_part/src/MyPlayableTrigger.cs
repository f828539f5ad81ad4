/*
 * Base trigger whose Play does nothing; MyPlayableTriggerTimeCfg pairs one with the time or path
 * fraction at which it fires.
 */
using UnityEngine;
using Common;
using System;

public class MyPlayableTrigger : MonoBehaviour
{
    public virtual void Play(MyPlayable playable)
    {

    }
}

[Serializable]
public class MyPlayableTriggerTimeCfg
{
    public float myTime;
    public MyPlayableTrigger myTrigger;
}
