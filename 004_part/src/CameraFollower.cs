/*
 * Moves the object along x by the main camera's offset from myCameraCenterX times myThreshold,
 * measured from where the object started.
 */
using UnityEngine;

public class CameraFollower : MonoBehaviour
{
    [Tooltip("当摄像机在什么位置时，该物件在默认位置")]
    public float myCameraCenterX;
    [Tooltip("1:无穷远(相对摄像机不动) 0:标准距离(绝对坐标不动） <0:近处（移动的快于摄像机）")]
    public float myThreshold = 1f;
    private Vector3 myCenterPos;

    void Start()
    {
        myCenterPos = transform.position;
    }

    void LateUpdate()
    {
        var distX = Camera.main.transform.position.x - myCameraCenterX;
        // Example: start x 5, center 0, threshold 0.5, camera at 10 gives x = 5 + 10 × 0.5 = 10.
        transform.position = myCenterPos + Vector3.right * (distX * myThreshold);
    }
}
