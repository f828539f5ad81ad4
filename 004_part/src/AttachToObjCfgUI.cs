/*
 * Follows a 2D target like the base class, but the world point comes from the target's MySizeCfg
 * for myAnchor; myOffset is added before conversion to canvas space.
 */
using UnityEngine;

/// <summary>
/// UI附着在 2D物体，根据物体携带的配置来确定 UI的 Anchor
/// </summary>
public class AttachToObjCfgUI : AttachToObjUI
{
    [Tooltip("[0, 0]表示物体中心，[0.5, 0.5]表示物体右上角")]
    public Vector2 myAnchor;

    public override void UpdatePosition()
    {
        if (myAttachObject == null)
        {
            return;
        }
        Vector3 uiPos = UIUtils.worldToUIPos(myAttachObject.GetComponent<MySizeCfg>().GetUIAttachPos(myAnchor) + myOffset, myCanvas);
        transform.position = uiPos;
    }
}
