/*
 * Timeline clip asset whose playables are built from its serialized template behaviour, so values
 * edited on the template seed each created instance.
 */
using System;
using UnityEngine;
using UnityEngine.Playables;

[System.Serializable]
public partial class TlAnimatorParamClip : PlayableAsset
{
    public TlAnimatorParamBehaviour template = new TlAnimatorParamBehaviour();
    public override Playable CreatePlayable(PlayableGraph graph, GameObject owner)
    {
        return ScriptPlayable<TlAnimatorParamBehaviour>.Create(graph, template);
    }
}
