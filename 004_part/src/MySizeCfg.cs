/*
 * Gives a body's radius, height and grid size for placing things around it.
 */
using Common;
using UnityEngine;

public class MySizeCfg : MonoBehaviour
{
    [Tooltip("体型半径")] 
    public float myRadius = 0.5f;

    [Tooltip("体型高度")]
    public float myHeight = 1.8f;

    [Tooltip("如果为true，则使用gridTransform的格子数开根号计算大小")]
    public bool myAutoGridSize = true;

    [Tooltip("如果AutoGridSize为false，则使用此处配置的格子大小")]
    public int myManualGridSize = 1;
    
    public int GetGridSize()
    {
        if (!myAutoGridSize)
        {
            return myManualGridSize;
        }

        var trans = GetComponent<MyGridTransform>();
        if (trans == null || trans.Info == null)
        {
            return myManualGridSize;
        }
        
        // For example, 4 body cells give 2, 9 give 3, and 5 give round(2.24) = 2.
        return Mathf.RoundToInt(Mathf.Sqrt(trans.Info.BodyRanges.Count));
    }
    
    /// <summary>
    /// anchor.y scales the height. A non-zero anchor.x also moves sideways by myRadius*2*anchor.x,
    /// in the direction of the main camera's yaw, so 0.5 means one radius.
    /// </summary>
    public Vector3 GetUIAttachPos(Vector2 anchor)
    {
        if (Mathf.Abs(anchor.x) < 0.0001f)
        {
            return transform.position + Vector3.up * myHeight * anchor.y;
        }
        float angle = Camera.main.transform.rotation.eulerAngles.y * Mathf.Deg2Rad;
        float radius = myRadius * anchor.x * 2;
        return transform.position + new Vector3(Mathf.Cos(angle) * radius, myHeight * anchor.y, Mathf.Sin(angle) * radius);
    }
}
