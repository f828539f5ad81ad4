/*
 * Trigger that stops a chosen playable, immediately if configured, and ignores the playable that
 * fired it.
 */
using UnityEngine;
using Common;

public class MyPtStopPlayable : MyPlayableTrigger
{
    public MyPlayable myPlayable;
    public bool myImmediate;

    public override void Play(MyPlayable playable)
    {
        if(myPlayable != null)
        {
            myPlayable.Stop(myImmediate);
        }
    }
}
