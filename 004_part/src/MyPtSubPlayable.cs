/*
 * Trigger that detaches a child playable from its parent transform, then initialises and starts it
 * with the firing playable's source, target, speed, skill and parameters.
 */
using UnityEngine;
using Common;

public class MyPtSubPlayable : MyPlayableTrigger
{
    public MyPlayable myPlayable;

    public override void Play(MyPlayable playable)
    {
        myPlayable.transform.SetParent(null);
        myPlayable.Init(playable.mySource, playable.myTarget, playable.mySpeed, playable.myParentSkill, playable.myParam);
        myPlayable.Play();
    }
}
