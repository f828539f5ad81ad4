using UnityEngine;

/// <summary>
/// 让 UI 跟随 3D 物体
/// </summary>
public class AttachToObject3dUI : AttachToObjUI
{
    /// <summary>
    /// The empty override skips the canvas lookup, because the position is copied in world space.
    /// </summary>
    protected override void Awake()
    {
    }

    public override void UpdatePosition()
    {
        if (myAttachObject == null)
        {
            return;
        }
        transform.position = myAttachObject.transform.position + myOffset;
    }
}
