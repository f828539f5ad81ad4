/*
 * Drives a PlayableDirector by hand from this playable's frame updates. Init binds each timeline
 * output whose stream name is listed to the source or the target; a source match wins over a
 * target match. It then switches the director to manual time, so the director advances only when
 * ProcessFrameImpl adds the delta and calls Evaluate.
 */
using Common;
using System.Collections.Generic;
using UnityEngine.Playables;

public class MyPlayableTimeLine : MyPlayable
{
    public PlayableDirector myDirector;

    public List<string> mySourceBindings;
    public List<string> myTargetBindings;

    public float myFadeinTime;

    protected override void InitImpl()
    {
        var bindings = myDirector.playableAsset.outputs;
        foreach (var binding in bindings)
        {
            if (mySourceBindings.Contains(binding.streamName))
            {
                myDirector.SetGenericBinding(binding.sourceObject, mySource);
            }
            else if (myTargetBindings.Contains(binding.streamName))
            {
                myDirector.SetGenericBinding(binding.sourceObject, myTarget);
            }
        }

        myDirector.timeUpdateMode = DirectorUpdateMode.Manual;
    }

    protected override bool ProcessFrameImpl(float deltaTime)
    {
        myDirector.time += deltaTime;
        myDirector.Evaluate();
        return false;
    }

    public override float GetDuration()
    {
        // A director that holds or loops past its end has no fixed length, which is reported as
        // -1.
        if (myDirector.extrapolationMode == DirectorWrapMode.None)
            return (float)myDirector.duration;
        return -1f;
    }

    protected override void PlayImpl()
    {
        myDirector.Play();
    }

    protected override void StopImpl()
    {
        myDirector.Stop();
    }
}
