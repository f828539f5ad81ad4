/*
 * Base of the UI tweens. Update waits out the delay, then moves a 0..1 factor by
 * deltaTime/duration each frame, passes it to the subclass's OnUpdate, and disables the component
 * once the factor reaches the end it is heading for. Update runs only while the component is
 * enabled, so enabling starts the tween and disabling freezes it.
 */
using UnityEngine;

/// <summary>
/// UI补间动画的基类：factor在duration秒内线性地从0到1（反向从1到0），子类按factor设置值。
/// 组件启用时播放，到头后自己禁用；禁用即停在当前值。
/// </summary>
public abstract class UGUITweener : MonoBehaviour
{
    //时长（秒）
    public float duration = 1f;
    //开始前的延迟（秒）
    public float delay;

    private float myFactor;
    private float myDelayLeft;
    private bool myForward = true;

    private void Update()
    {
        if (myDelayLeft > 0)
        {
            // The frame that uses up the delay still returns, so movement begins on the next
            // frame.
            myDelayLeft -= Time.deltaTime;
            return;
        }
        // With a duration of zero or less, the whole range is covered in one frame. With duration
        // 2 and 0.5 s frames, each step is 0.25.
        float step = duration > 0 ? Time.deltaTime / duration : 1f;
        myFactor = Mathf.Clamp01(myFactor + (myForward ? step : -step));
        OnUpdate(myFactor);
        if (myForward ? myFactor >= 1f : myFactor <= 0f)
        {
            enabled = false;
        }
    }

    /// <summary>
    /// 从当前位置向终点播放
    /// </summary>
    public void PlayForward()
    {
        Play(true);
    }

    /// <summary>
    /// 从当前位置向起点播放
    /// </summary>
    public void PlayReverse()
    {
        Play(false);
    }

    private void Play(bool forward)
    {
        myForward = forward;
        // The factor is kept, so reversing midway goes back from the current point; the delay
        // restarts on every play.
        myDelayLeft = delay;
        enabled = true;
    }

    /// <summary>
    /// factor设为0并禁用
    /// </summary>
    public void ResetToStart()
    {
        myFactor = 0;
        OnUpdate(0);
        enabled = false;
    }

    /// <summary>
    /// factor设为1并禁用
    /// </summary>
    public void ResetToEnd()
    {
        myFactor = 1;
        OnUpdate(1);
        enabled = false;
    }

    /// <summary>
    /// 复制设置到另一个同类型的补间
    /// </summary>
    public virtual void CopyTo(UGUITweener target)
    {
        target.duration = duration;
        target.delay = delay;
    }

    //按插值比例设置值
    protected abstract void OnUpdate(float value);

    public abstract void SetStartToCurrentValue();

    public abstract void SetEndToCurrentValue();
}
