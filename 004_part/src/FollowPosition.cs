/*
 * Copies a target's world position onto this transform once when the target is set, then again
 * every LateUpdate. LateUpdate runs after all Update calls, so the target's movement for the frame
 * is already applied.
 */
using UnityEngine;

/// <summary>
/// 每帧把自己放到跟随目标的位置
/// </summary>
public class FollowPosition : MonoBehaviour
{
    private GameObject myTarget;

    public void SetFollowTarget(GameObject target)
    {
        myTarget = target;
        Follow();
    }

    private void LateUpdate()
    {
        Follow();
    }

    private void Follow()
    {
        if (myTarget != null)
        {
            transform.position = myTarget.transform.position;
        }
    }
}
