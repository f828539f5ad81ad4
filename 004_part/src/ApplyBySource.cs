/*
 * Takes the apply component from myPlayable's source object instead of creating a new one.
 */
using UnityEngine;

public class ApplyBySource : ApplyOnInit
{
    protected override void InitImpl(MyPlayable playable, MyPlayableApplyAttribute applyAttr)
    {
        playable.myApplyComponent = applyAttr.GetApplyComponent(myPlayable.mySource);
    }
}
