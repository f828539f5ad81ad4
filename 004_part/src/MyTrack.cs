/*
 * Resolves attachment points on GameObjects and samples curve-shaped paths. AttachPosCfg turns a
 * source or target object, an optional named bone and an offset into a world position, and can
 * turn the offset toward the other object. AttachPosRotCfg returns position, rotation and scale;
 * it also understands equipment view-part names and a world_round_bone child that it creates on
 * demand. MyTrack builds a frame from the start and end points and adds forward, side and up curve
 * values to produce the pose MyPlayableTrack applies.
 */
using UnityEngine;
using System;
using Common;

[Serializable]
public class AttachPosCfg
{
    public string myBoneName;

    public Vector3 myOffset;
	
	public AttachPosCfg()
	{
		
	}
	
	/// <summary>
	/// Picks which end the point belongs to; MyPlayableTrack uses true for its start and false for
	/// its end.
	/// </summary>
	public AttachPosCfg(bool attachToSource)
	{
		myAttachToSource = attachToSource;
	}

    /// <summary>
    /// 是否使用source-target的连线方向作为z轴正方向
    /// </summary>
    [Tooltip("是否使用source-target的连线方向作为z轴正方向")]
    public bool myLinkDir;

    /// <summary>
    /// myOffset是否受到挂接骨骼的本地缩放的影响
    /// </summary>
    [Tooltip("myOffset是否受到挂接骨骼的本地缩放的影响")]
    public bool myOffsetScale;

    public bool myAttachToSource = true;

    public Vector3 CalcPos(MyPlayable playable)
    {
        if (myAttachToSource)
        {
            // With myLinkDir set, the object on the other side is passed so that the offset is
            // turned to face it.
            return CalcPos(playable.mySource, myLinkDir ? playable.myTarget : null);
        }
        return CalcPos(playable.myTarget, myLinkDir ? playable.mySource : null);
    }

    /// <summary>
    /// Falls back to the object's own transform when the bone name is empty, when there is no
    /// AttachAgent, or when the bone is not found. The offset is optionally scaled per axis by the
    /// bone's world scale, then rotated by the bone's rotation or by the look direction toward
    /// target. For example, offset (0,1,2) with a world scale of 2 becomes (0,2,4) before rotation.
    /// </summary>
    public Vector3 CalcPos(GameObject go, GameObject target = null)
    {
        if(go == null)
        {
            LogUtils.Error("CalcPos go == null");
            return Vector3.zero;
        }
        Transform boneTrans = null;
        if (string.IsNullOrEmpty(myBoneName))
        {
            boneTrans = go.transform;
        }
        else
        {
            var tagTask = go.GetComponent<AttachAgent>();
            if (tagTask != null)
            {
                boneTrans = tagTask.getBone(myBoneName);
            }
            if (boneTrans == null)
            {
                boneTrans = go.transform;
            }
        }

        Quaternion boneRotation;
        if (target != null)
        {
            boneRotation = Quaternion.LookRotation(target.transform.position - boneTrans.position);
        }
        else
        {
            boneRotation = boneTrans.rotation;
        }
        Vector3 offsetScale = myOffsetScale ? boneTrans.lossyScale : Vector3.one;
        var pos = boneTrans.position + boneRotation * Vector3.Scale(myOffset, offsetScale);
        return pos;
    }

    public bool TryCalcPos(MyPlayable playable, out Vector3 pos)
    {
        if (myAttachToSource)
        {
            return TryCalcPos(playable.mySource, myLinkDir ? playable.myTarget : null, out pos);
        }
        return TryCalcPos(playable.myTarget, myLinkDir ? playable.mySource : null, out pos);
    }

    /// <summary>
    /// A null object reports failure instead of logging and returning the origin, so callers can
    /// keep their previous value.
    /// </summary>
    public bool TryCalcPos(GameObject go, GameObject target, out Vector3 pos)
    {
        if (go == null)
        {
            pos = Vector3.zero;
            return false;
        }
        pos = CalcPos(go, target);

        return true;
    }
}

[Serializable]
public class AttachPosRotCfg
{
    public string myBoneName;

    public Vector3 myOffset;
    public Quaternion myRotation = Quaternion.identity;
    public float myScale = 1f;

    public bool myAttachToSource = true;
    private const string WORLD_ROUND_BONE = "world_round_bone";
    static string VIEW_PART_PREFIX = $"{nameof(PlayerViewPart)}.";

    public bool CalcPosRot(MyPlayable playable, out Vector3 pos, out Quaternion rot, out Vector3 scale)
    {
        if (myAttachToSource)
        {
            return CalcPosRot(playable.mySource, out pos, out rot, out scale);
        }
        return CalcPosRot(playable.myTarget, out pos, out rot, out scale);
    }

    public bool CalcPosRot(GameObject go, out Vector3 pos, out Quaternion rot, out Vector3 scale)
    {
        if (go == null)
        {
            pos = Vector3.zero; rot = Quaternion.identity; scale = Vector3.one;
            return false;
        }
        Transform boneTrans = null;
        if (string.IsNullOrEmpty(myBoneName))
        {
            boneTrans = go.transform;
        }
        else
        {
            // The suffix must name a PlayerViewPart member, since Enum.Parse throws otherwise. The
            // transform of the first equipment part is used; without view info or an equip agent,
            // the object's own transform is used.
            if (myBoneName.StartsWith(VIEW_PART_PREFIX))
            {
                string viewType = myBoneName.Substring(VIEW_PART_PREFIX.Length);
                var tmpPart = (PlayerViewPart)Enum.Parse(typeof(PlayerViewPart), viewType);
                var equipAgent = go.GetComponent<MyEquipAgent>();
                if (equipAgent != null)
                {
                    var e = equipAgent.GetViewInfo(tmpPart);
                    if (e == null)
                    {
                        boneTrans = go.transform;
                    }
                    else
                    {
                        boneTrans = e.myEquipParts[0].transform;
                    }
                }
            }
            else if (myBoneName == WORLD_ROUND_BONE)
            {
                // The rotating child is created once and found by name on later calls.
                boneTrans = go.transform.Find(WORLD_ROUND_BONE);
                if (boneTrans == null)
                {
                    var boneGo = new GameObject(WORLD_ROUND_BONE);
                    boneGo.AddComponent<WorldRoundBone>();
                    boneGo.transform.SetParent(go.transform);
                    boneGo.transform.localPosition = Vector3.zero;
                    boneGo.transform.localScale = Vector3.one;
                    boneTrans = boneGo.transform;
                }
            }
            else
            {
                var tagTask = go.GetComponent<AttachAgent>();
                if (tagTask != null)
                {
                    boneTrans = tagTask.getBone(myBoneName);
                }
            }
            if (boneTrans == null)
            {
                boneTrans = go.transform;
            }
        }

        // TransformPoint applies the bone's full rotation and scale to the offset. myRotation is
        // applied in bone space, and myScale multiplies the bone's world scale.
        pos = boneTrans.TransformPoint(myOffset);
        rot = boneTrans.rotation * myRotation;
        scale = boneTrans.lossyScale * myScale;

        return true;
    }
}

/// <summary>
/// 轨迹：以起点到终点的连线为z轴、向上为y轴。曲线按时间给出前进的比例（0起点，1终点）和侧向(x)、
/// 竖直(y)偏移，偏移乘以rangeScale；旋转朝向轨迹前进的方向。
/// </summary>
public class MyTrack : MonoBehaviour
{
    //前进比例，最后一个关键帧的时间是轨迹的时长
    public AnimationCurve myForward = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1));
    /// <summary>
    /// An empty curve evaluates to 0, so by default the path has no side or up bend.
    /// </summary>
    public AnimationCurve mySide = new AnimationCurve();
    public AnimationCurve myUp = new AnimationCurve();
    public AnimationCurve myScale = new AnimationCurve(new Keyframe(0, 1), new Keyframe(1, 1));

    /// <summary>
    /// The time of the last forward key: keys at 0 and 1.5 give 1.5, and no keys give 0.
    /// </summary>
    public float GetDuration()
    {
        var keys = myForward.keys;
        return keys.Length > 0 ? keys[keys.Length - 1].time : 0;
    }

    public void Evaluate(float time, Vector3 start, Vector3 end, out Vector3 pos, out Quaternion rot, out Vector3 scale, Vector3 rangeScale)
    {
        pos = CalcPos(time, start, end, rangeScale);
        // The facing follows the track a little ahead of this point; where the track stands still
        // (past its end) the start-to-end direction is used.
        var ahead = CalcPos(time + 0.01f, start, end, rangeScale) - pos;
        if (ahead == Vector3.zero)
        {
            ahead = end - start;
        }
        rot = Quaternion.LookRotation(ahead);
        scale = Vector3.one * myScale.Evaluate(time);
    }

    Vector3 CalcPos(float time, Vector3 start, Vector3 end, Vector3 rangeScale)
    {
        // For start (0,0,0) and end (10,0,0), z is (1,0,0), x is its right side (0,0,-1), and y is
        // (0,1,0).
        var z = (end - start).normalized;
        var x = Vector3.Cross(Vector3.up, z);
        // Straight up or down has no side direction from up; world right is used instead.
        x = x == Vector3.zero ? Vector3.right : x.normalized;
        var y = Vector3.Cross(z, x);
        // A forward value of 0.5, side value 1 and rangeScale.x of 2 put the point halfway along
        // and 2 units to the right.
        return start + (end - start) * myForward.Evaluate(time)
            + x * (mySide.Evaluate(time) * rangeScale.x)
            + y * (myUp.Evaluate(time) * rangeScale.y);
    }
}
