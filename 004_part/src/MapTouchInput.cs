/*
 * Turns presses of mouse button 0, polled each Update, into press, move and release gestures.
 * OnDown and OnUp fire for every press and release. A press that is not over the UI starts a
 * gesture: it records the down position and raycasts for a touchable object, kept in myTarget
 * until release. Moves report OnDrag deltas and track whether the pointer is still over myTarget.
 * The release then chooses between OnUp (plus OnClick) and OnUpOut. Messages reach the target's
 * components by reflection through Send.
 */
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// 场景的触摸输入。每次按下和抬起都通知OnDown/OnUp（屏幕坐标），拖动通知OnDrag（屏幕上的位移）。
/// 不在UI上按下时，用射线找按到的ITouchable物体，给它身上的组件发私有消息（参数是射线打到的世界坐标，或没有参数）：
/// OnDown，拖动时OnDrag，拖出物体时OnDragOut，在物体上抬起OnUp，没有拖动就是OnClick，在物体外抬起OnUpOut。
/// 没有拖动的抬起还通知OnClickScene（屏幕坐标，按到的物体，没有则为空）。
/// </summary>
public class MapTouchInput : MonoBehaviour
{
    public static MapTouchInput Instance;

    //移动超过这个像素数算拖动
    public float myDragThreshold = 10f;

    public event Action<Vector2> OnDown;
    public event Action<Vector2> OnUp;
    public event Action<Vector2> OnDrag;
    public event Action<Vector2, GameObject> OnClickScene;

    private bool myPressed;
    private bool myDragging;
    private Vector2 myDownPos;
    private Vector2 myLastPos;
    //按下的物体和指针是否还在它上面
    private GameObject myTarget;
    private bool myOnTarget;

    private void Awake()
    {
        Instance = this;
    }

    private void OnDestroy()
    {
        Instance = null;
    }

    private void Update()
    {
        // Input.mousePosition is a Vector3, and only x and y are kept. Down and up are checked
        // before the held state, so a frame with a button edge never also handles a move.
        Vector2 pos = Input.mousePosition;
        if (Input.GetMouseButtonDown(0))
        {
            HandleDown(pos);
        }
        else if (Input.GetMouseButtonUp(0))
        {
            HandleUp(pos);
        }
        else if (myPressed && Input.GetMouseButton(0))
        {
            HandleMove(pos);
        }
    }

    private void HandleDown(Vector2 pos)
    {
        if (OnDown != null)
        {
            OnDown(pos);
        }
        // A press on the UI belongs to the UI; only its release is reported.
        if (EventSystem.current != null && EventSystem.current.IsPointerOverGameObject())
        {
            return;
        }
        // Gesture state is reset only for presses outside the UI; myPressed gates HandleMove and
        // the gesture part of HandleUp.
        myPressed = true;
        myDragging = false;
        myDownPos = pos;
        myLastPos = pos;
        myTarget = FindTouchable(pos, out var worldPos);
        myOnTarget = myTarget != null;
        if (myTarget != null)
        {
            Send(myTarget, "OnDown", worldPos);
        }
    }

    private void HandleMove(Vector2 pos)
    {
        // Skipping unchanged positions keeps held but still frames from sending zero deltas or
        // OnDrag messages.
        if (pos == myLastPos)
        {
            return;
        }
        // Once the pointer gets more than myDragThreshold pixels from the down point, the gesture
        // counts as a drag until release, even if the pointer comes back. E.g. with threshold 10,
        // moving 6 right and 8 up is exactly 10 and is not yet a drag.
        if (!myDragging && (pos - myDownPos).magnitude > myDragThreshold)
        {
            myDragging = true;
        }
        if (OnDrag != null)
        {
            // The delta is the step since the previous move, not since the press.
            OnDrag(pos - myLastPos);
        }
        myLastPos = pos;
        if (myTarget == null)
        {
            return;
        }
        var hit = FindTouchable(pos, out var worldPos);
        // OnDragOut is sent once on leaving the target; moving back over it resumes OnDrag and
        // lets OnDragOut fire again on the next exit.
        if (hit == myTarget)
        {
            myOnTarget = true;
            Send(myTarget, "OnDrag", worldPos);
        }
        else if (myOnTarget)
        {
            myOnTarget = false;
            Send(myTarget, "OnDragOut", worldPos);
        }
    }

    private void HandleUp(Vector2 pos)
    {
        if (OnUp != null)
        {
            OnUp(pos);
        }
        if (!myPressed)
        {
            return;
        }
        myPressed = false;
        var hit = FindTouchable(pos, out var worldPos);
        var target = myTarget;
        myTarget = null;
        if (target != null)
        {
            if (hit == target)
            {
                Send(target, "OnUp", worldPos);
                if (!myDragging)
                {
                    Send(target, "OnClick", worldPos);
                }
            }
            else
            {
                Send(target, "OnUpOut", worldPos);
            }
        }
        // OnClickScene fires for any release that was not a drag; hit is null when nothing
        // touchable is under the pointer.
        if (!myDragging && OnClickScene != null)
        {
            OnClickScene(pos, hit);
        }
    }

    /// <summary>
    /// 屏幕坐标处最近的碰撞体所属的ITouchable物体，没有则为空
    /// </summary>
    private GameObject FindTouchable(Vector2 screenPos, out Vector3 worldPos)
    {
        var ray = Camera.main.ScreenPointToRay(screenPos);
        if (Physics.Raycast(ray, out var hit))
        {
            worldPos = hit.point;
            // GetComponentInParent lets a collider on a child count for its ITouchable ancestor;
            // the object returned is that ancestor's GameObject, not the collider's.
            var touchable = hit.collider.GetComponentInParent<ITouchable>() as Component;
            return touchable != null ? touchable.gameObject : null;
        }
        // With no hit, the ray origin is passed on as worldPos.
        worldPos = ray.origin;
        return null;
    }

    /// <summary>
    /// 调用物体上每个组件名为message的方法（私有也可以），方法没有参数或有一个Vector3参数
    /// </summary>
    private static void Send(GameObject target, string message, Vector3 worldPos)
    {
        foreach (var behaviour in target.GetComponents<MonoBehaviour>())
        {
            // Finds public or private instance methods by name. Components without such a method
            // are skipped, and a method with more than one parameter, or one parameter that is not
            // a Vector3, is not called.
            var method = behaviour.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method == null)
            {
                continue;
            }
            var parameters = method.GetParameters();
            if (parameters.Length == 0)
            {
                method.Invoke(behaviour, null);
            }
            else if (parameters.Length == 1 && parameters[0].ParameterType == typeof(Vector3))
            {
                method.Invoke(behaviour, new object[] { worldPos });
            }
        }
    }
}
