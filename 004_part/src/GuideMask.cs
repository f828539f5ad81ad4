/*
 * Covers the screen with a mask whose hole tracks a target rect. Init registers the instance and
 * hides the mask, Play shows it and places the hole at once, LateUpdate keeps the hole on the
 * target, and Close hides the mask.
 */
using UnityEngine;

/// <summary>
/// 引导遮罩：盖住整个界面，只在目标处留出一个洞，洞每帧跟着目标的位置和大小
/// </summary>
public class GuideMask : MonoBehaviour
{
    public static GuideMask Instance;

    //遮罩上的洞
    public RectTransform myHole;

    private RectTransform myTarget;

    /// <summary>
    /// 遮罩本身开始是隐藏的，Awake不会执行，所以由GuideMaskInitializer调用
    /// </summary>
    public void Init()
    {
        Instance = this;
        gameObject.SetActive(false);
    }

    private void OnDestroy()
    {
        // Clears the instance only if it still points here, so a mask registered later is kept.
        if (Instance == this)
        {
            Instance = null;
        }
    }

    public void Play(RectTransform target)
    {
        myTarget = target;
        gameObject.SetActive(true);
        UpdateHole();
    }

    public void Close()
    {
        myTarget = null;
        gameObject.SetActive(false);
    }

    private void LateUpdate()
    {
        // Runs after every Update, so moves the target makes in Update are caught.
        UpdateHole();
    }

    private void UpdateHole()
    {
        if (myTarget == null)
        {
            return;
        }
        // The hole's pivot is its centre, so it is placed on the target's centre.
        myHole.position = myTarget.TransformPoint(myTarget.rect.center);
        myHole.sizeDelta = myTarget.rect.size;
    }
}
