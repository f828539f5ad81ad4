/*
 * Sets an absolute world rotation each LateUpdate, turning about world up at mySpeed degrees per
 * second, so the parent's rotation is not inherited.
 */
using UnityEngine;

public class WorldRoundBone : MonoBehaviour
{
    [Tooltip("旋转速度，每秒多少角度")]
    public float mySpeed = 180;
    Quaternion myRot;

    private void Start()
    {
        myRot = Quaternion.identity;
    }

    private void LateUpdate()
    {
        myRot = Quaternion.AngleAxis(mySpeed * Time.deltaTime, Vector3.up) * myRot;
        transform.rotation = myRot;
    }
}
