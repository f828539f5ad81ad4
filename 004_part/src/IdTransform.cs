/*
 * Records a transform's world position, rotation and lossy scale only when the component is first
 * added. Later calls return the existing record without refreshing it.
 */
using UnityEngine;

public class IdTransform : MonoBehaviour
{
    public Vector3 Pos;
    public Quaternion Rot;
    public Vector3 Scale;
    public static IdTransform GetOrAddComponent(Transform ts)
    {
        var idts =  ts.GetComponent<IdTransform>();
        if(idts==null)
        {
            idts = ts.gameObject.AddComponent<IdTransform>();
            idts.Pos = ts.transform.position;
            idts.Rot = ts.transform.rotation;
            idts.Scale = ts.transform.lossyScale;
        }
        return idts;
    }
}
