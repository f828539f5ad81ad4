using System;
using UnityEngine.Playables;

/// <summary>
/// TlAnimatorParamClip的时间轴行为，CreatePlayable复制它的字段到每个新playable
/// </summary>
[Serializable]
public class TlAnimatorParamBehaviour : PlayableBehaviour
{
}
