/*
 * Pins this object's world rotation to a fixed 90-degree tilt about X, whatever the parent
 * MyTransform does. The rotation is reapplied at Start, on every parent rotation event, and every
 * LateUpdate.
 */
using UnityEngine;

/// <summary>
/// 作为 GameUI 下面的 MyEntity，让它的朝向永远面对屏幕
/// </summary>
public class GameHeadUp : MonoBehaviour
{
    MyTransform myTransform;

    void Start()
    {

        // Needs a MyTransform on this object or an ancestor; otherwise the subscription on the
        // next line throws a NullReferenceException.
        myTransform = GetComponentInParent<MyTransform>();
        myTransform.OnRotUpdated += MyTransform_OnRotUpdated;

        UpdateRot();
    }

    void OnDestroy()
    {
        if (myTransform != null)
        {
            myTransform.OnRotUpdated -= MyTransform_OnRotUpdated;
        }
    }

    void LateUpdate()
    {
        // 以防万一
        UpdateRot();
    }

    void MyTransform_OnRotUpdated(MyTransform ts)
    {
        UpdateRot();
    }

    void UpdateRot()
    {
        transform.rotation = Quaternion.Euler(90, 0, 0);
    }
}
