/*
 * Places a Transform each frame at a point taken from damage-position parameters, from an
 * attachment bone on the source or target, or from a mix of both. During fade-in it blends from
 * the Transform's starting pose to that point. Init caches the Transform and, only when a fade-in
 * is configured, the starting pose. Following stops once a non-negative myFollowDuration has
 * passed or, if configured, while fading out. Fade-out turns off emission and sub-emitters on the
 * particles listed by a MyPlayableApplyObj on the Transform.
 */
using UnityEngine;
using Common;

[MyPlayableApply(typeof(Transform))]
public class MyPlayableFollowBone : MyPlayable
{
    [Tooltip("如果配置为true，则会优先使用计算出来的首创点位置")]
    public bool UseDamagePos;

    public AttachPosRotCfg myAttach;
    /// <summary>
    /// 跟随骨骼移动多久，-1表示全程跟随
    /// </summary>
    [Tooltip("跟随骨骼移动多久，-1表示全程跟随")]
    public float myFollowDuration = -1;
    /// <summary>
    /// 总时间多久
    /// </summary>
    [Tooltip("总时间多久")]
    public float myDuration = 1f;
    [Tooltip("淡出期间是否停止跟随")]
    public bool myStopFollowWhileFadeout;

    [Tooltip("挂接物大小是否随着格子体型大小缩放")]
    public bool myScaleByGridSize;

    Transform myTransform;

    IdTransform myInitialData;
    Vector3 myInitialPos;
    Quaternion myInitialRot;
    Vector3 myInitialScale;
    protected override void InitImpl()
    {
        myTransform = myApplyComponent as Transform;
        // The starting pose is needed only as the blend origin during fade-in.
        if (myFadeInDuration > 0)
        {
            myInitialPos = myTransform.position;
            myInitialRot = myTransform.rotation;
            myInitialScale = myTransform.localScale;
        }
    }

    protected override bool PostProcessFrameImpl(float deltaTime)
    {
        // A negative follow duration means following for the whole run. With 0.5 the pose stops
        // updating after half a second, and the Transform stays where it was last put.
        if(myFollowDuration >= 0f && Time > myFollowDuration)
        {
            return false;
        }
        if (myStopFollowWhileFadeout && myStatus == PlayableStatus.FadeOut)
        {
            return false;
        }

        Vector3? realPos = null;
        Quaternion? realRot = null;
        Vector3? realScale = null;
        // Damage parameters override bone position and rotation independently. Scale is set to one
        // here, so in this branch the bone's scale is never used.
        if (UseDamagePos)
        {
            object posObj = TryGetParam(MyPlayableUtility.ParamDamagePos);
            if (posObj != null)
            {
                realPos = (Vector3)posObj;
            }
            object rotObj = TryGetParam(MyPlayableUtility.ParamDamageRot);
            if(rotObj != null)
            {
                realRot = (Quaternion)rotObj;
            }
            realScale = Vector3.one;
        }
        // The bone result fills only the parts still missing. If CalcPosRot fails because the
        // object is null, those parts stay null and the Transform keeps its current values for
        // them.
        if (realPos == null || realRot == null || realScale == null)
        {
            if(myAttach.CalcPosRot(this, out var attachPos, out var attachRot, out var attachScale))
            {
                if (realPos == null)
                {
                    realPos = attachPos;
                }
                if (realRot == null)
                {
                    realRot = attachRot;
                }
                if (realScale == null)
                {
                    realScale = attachScale;
                }
            }
        }

        if(myStatus == PlayableStatus.FadeIn)
        {
            // The preferred weight serves as the blend factor from the cached initial pose to the
            // computed one.
            float factor = GetPreferWeight();
            if (realPos != null)
            {
                realPos = Vector3.Lerp(myInitialPos, realPos.Value, factor);
            }
            if (realRot != null)
            {
                realRot = Quaternion.Lerp(myInitialRot, realRot.Value, factor);
            }
            if (realScale != null)
            {
                realScale = Vector3.Lerp(myInitialScale, realScale.Value, factor);
            }
        }

        if (realPos != null)
        {
            myTransform.position = realPos.Value;
        }
        if (realRot != null)
        {
            myTransform.rotation = realRot.Value;
        }
        if(realScale != null)
        {
            // The integer grid size from the source's MySizeCfg multiplies the final scale; a grid
            // size of 2 turns a scale of (1,1,1) into (2,2,2).
            int scaleFactor = 1;
            if (myScaleByGridSize)
            {
                var sizeCfg = mySource.GetComponent<MySizeCfg>();
                if (sizeCfg != null)
                {
                    scaleFactor *= sizeCfg.GetGridSize();
                }
            }
            myTransform.localScale = realScale.Value * scaleFactor;
        }


        // Returns false on every path.
        return false;
    }
    public override float GetDuration()
    {
        return myDuration;
    }

    protected override void FadeOutImpl()
    {
        var comp = myApplyComponent.GetComponent<MyPlayableApplyObj>();
        if(comp != null && comp.myParticles != null)
        {
            foreach(var fx in comp.myParticles)
            {
                var emission = fx.emission;
                emission.enabled = false;
                var subEmitters = fx.subEmitters;
                subEmitters.enabled = false;
            }
        }
    }
}
