/*
 * Trigger that invokes a callback assigned in code, and does nothing when none is set.
 */
using UnityEngine;
using Common;
using System;

public class MyPtCallback : MyPlayableTrigger
{
    public Action myCallback;

    public override void Play(MyPlayable playable)
    {
        myCallback?.Invoke();
    }
}
