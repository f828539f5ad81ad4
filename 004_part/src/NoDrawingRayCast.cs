/*
 * An invisible Graphic that ignores dirty calls and emits an empty mesh, yet still stays a raycast
 * target.
 */
using UnityEngine.UI;

public class NoDrawingRayCast : Graphic
{
    public override void SetMaterialDirty() { }
    public override void SetVerticesDirty() { }

    protected override void OnPopulateMesh(VertexHelper vh)
    {
        vh.Clear();
    }
}
