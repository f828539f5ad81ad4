/*
 * Run from the context menu, multiplies each direct child's local z by myScale; repeating it
 * compounds, so scale 2 applied twice gives four times the z.
 */
using UnityEngine;

public class ZDistScaler : MonoBehaviour
{
    public float myScale = 1;

    [ContextMenu("应用")]
    public void Apply()
    {
        foreach(Transform ts in transform)
        {
            var pos = ts.localPosition;
            ts.localPosition = new Vector3(pos.x, pos.y, pos.z * myScale);
        }
    }
}
