/*
 * Holds only editable settings with no behaviour: a camera-center x range, far and near distances,
 * a near value, and two curves defaulting to linear.
 */
using UnityEngine;

public class EditorCameraFollowerReset : MonoBehaviour
{
    public float myCameraCenterMin = -31.6f;
    public float myCameraCenterMax = 31.72f;
    public float myFarDist = 200;
    public AnimationCurve myFarCurve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1));
    public float myNearDist = -20;
    public float myNearValue = -2;
    public AnimationCurve myNearCurve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1));
}
