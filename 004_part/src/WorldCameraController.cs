using System;
using UnityEngine;

/// <summary>
/// 大世界镜头：拖动场景时在地面上平移；镜头到地面的距离变化时通知OnCameraDistanceUpdated
/// </summary>
public class WorldCameraController : MonoBehaviour
{
    public static WorldCameraController Instance;

    public event Action<WorldCameraController> OnCameraDistanceUpdated;

    //每像素平移的距离
    public float myDragSpeed = 0.05f;
    //地面高度
    public float myGroundY;

    private float myLastDistance = -1;

    private void Awake()
    {
        Instance = this;
    }

    private void Start()
    {
        MapTouchInput.Instance.OnDrag += HandleDrag;
    }

    private void OnDestroy()
    {
        if (MapTouchInput.Instance != null)
        {
            MapTouchInput.Instance.OnDrag -= HandleDrag;
        }
        Instance = null;
    }

    private void HandleDrag(Vector2 delta)
    {
        // Moves over the ground along the camera's own right and flattened forward directions.
        var right = transform.right;
        var forward = transform.forward;
        forward = new Vector3(forward.x, 0, forward.z).normalized;
        transform.position -= (right * delta.x + forward * delta.y) * myDragSpeed;
    }

    /// <summary>
    /// 沿视线到地面的距离
    /// </summary>
    public float GetCameraDistance()
    {
        float down = -transform.forward.y;
        float height = transform.position.y - myGroundY;
        // A camera that does not look down sees no ground; its height is used instead.
        return down > 0 ? height / down : height;
    }

    private void LateUpdate()
    {
        var dist = GetCameraDistance();
        if (dist != myLastDistance)
        {
            myLastDistance = dist;
            if (OnCameraDistanceUpdated != null)
            {
                OnCameraDistanceUpdated(this);
            }
        }
    }
}
