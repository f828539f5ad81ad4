/*
 * Each LateUpdate, stretches this effect from the source to the target: it sits at the source,
 * faces the target, and its Z scale is the distance divided by StandardLength.
 */
using UnityEngine;

/// <summary>
/// 链接特效程序，接受两个物体作为链接端，根据端点的位置和方向实时更新特效的长度，旋转和位置
/// 此方案限制较大，如果将来有需求，需要更新贴片的UV比例
/// </summary>
public class LinkEffect : MonoBehaviour
{
    public GameObject mySourceObj;
    public GameObject myTargetObj;

    /// <summary>
    /// 特定资源文件的标准长度，用于根据实际的链接长度缩放特效物体的proscale
    /// </summary>
    public static float StandardLength = 10f;

    /// <summary>
    /// 给目标偏移的位置，以确保特效绑定在目标物体的正确位置
    /// </summary>
    public static Vector3 myTargetOffset = new Vector3(0, 0, StandardLength);

    void LateUpdate()
    {
        if (myTargetObj == null || mySourceObj == null)
        { return; }

        Vector3 deltaVec = myTargetObj.transform.position - mySourceObj.transform.position;

        transform.position = mySourceObj.transform.position;
        transform.rotation = Quaternion.LookRotation(deltaVec);
        // Example: a 25-unit gap gives Z scale 2.5, so content StandardLength long reaches the
        // target.
        transform.localScale = new Vector3(1, 1, deltaVec.magnitude / StandardLength);
    }
}
