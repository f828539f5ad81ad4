/*
 * Pans a camera along x only, driven by drag deltas from MapTouchInput and by SetFocusPosition.
 * Every move goes through SetX, which clamps x to [myMinX, myMaxX] and keeps y and z.
 */
using UnityEngine;

/// <summary>
/// 家园场景的自由镜头：拖动场景时左右平移，x限制在myMinX和myMaxX之间。禁用时不响应拖动。
/// </summary>
public class FreeCameraController : MonoBehaviour
{
    public static FreeCameraController Instance;

    public float myMinX = -31.6f;
    public float myMaxX = 31.72f;
    //每像素平移的距离
    public float myDragSpeed = 0.05f;

    private void Awake()
    {
        Instance = this;
    }

    private void Start()
    {
        // Subscribed in Start rather than Awake, so that MapTouchInput.Instance, which is assigned
        // in MapTouchInput's own Awake, already exists.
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

    /// <summary>
    /// Disabling the component stops panning while the subscription stays in place. E.g. a 20-pixel
    /// drag to the right at speed 0.05 shifts x by -1 before clamping.
    /// </summary>
    private void HandleDrag(Vector2 delta)
    {
        if (!enabled)
        {
            return;
        }
        // The scene follows the finger, so the camera moves the other way.
        SetX(transform.position.x - delta.x * myDragSpeed);
    }

    /// <summary>
    /// 镜头平移到对准pos
    /// </summary>
    public void SetFocusPosition(Vector3 pos)
    {
        SetX(pos.x);
    }

    private void SetX(float x)
    {
        var pos = transform.position;
        // E.g. with the default limits, x = 40 becomes 31.72 and x = -40 becomes -31.6.
        transform.position = new Vector3(Mathf.Clamp(x, myMinX, myMaxX), pos.y, pos.z);
    }
}
