/*
 * Logs a UI graphic's vertex count and copies its vertices into a reusable Mesh.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIVertexDebug : BaseMeshEffect
{
    public Mesh mesh;

    public override void ModifyMesh(VertexHelper vh)
    {
        Debug.Log(vh.currentVertCount);
        if (mesh == null)
            mesh = new Mesh();
        vh.FillMesh(mesh);
    }
}
