/*
 * Places the UI at the world point that the target's MySizeCfg gives for myAnchor, plus myOffset,
 * with no canvas conversion.
 */
using UnityEngine;

/// <summary>
/// UI附着在 3D物体，根据物体携带的配置来确定 UI的 Anchor
/// </summary>
public class AttachToObj3dCfgUI : AttachToObjUI
{
    [Tooltip("[0, 0]表示物体中心，[0.5, 0.5]表示物体右上角")]
    public Vector2 myAnchor;

    public override void UpdatePosition()
    {
        if (myAttachObject == null)
        {
            return;
        }
        // The target must carry a MySizeCfg component.
        Vector3 pos = myAttachObject.GetComponent<MySizeCfg>().GetUIAttachPos(myAnchor) + myOffset;
        transform.position = pos;
    }

}
