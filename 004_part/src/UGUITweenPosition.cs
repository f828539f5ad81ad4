/*
 * Moves the local position from `from` to `to` as the base tweener's factor runs from 0 to 1; a
 * factor of 0.25 puts it a quarter of the way. CopyTo casts its target, so the target must also be
 * a UGUITweenPosition.
 */
using UnityEngine;

/// <summary>
/// 本地坐标从from补间到to
/// </summary>
public class UGUITweenPosition : UGUITweener
{
    public Vector3 from;
    public Vector3 to;

    protected override void OnUpdate(float value)
    {
        transform.localPosition = Vector3.Lerp(from, to, value);
    }

    public override void CopyTo(UGUITweener target)
    {
        base.CopyTo(target);
        var tween = (UGUITweenPosition)target;
        tween.from = from;
        tween.to = to;
    }

    public override void SetStartToCurrentValue()
    {
        from = transform.localPosition;
    }

    public override void SetEndToCurrentValue()
    {
        to = transform.localPosition;
    }
}
