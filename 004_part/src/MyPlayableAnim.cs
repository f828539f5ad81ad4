/*
 * Plays one clip on an AnimationController apply component and passes the center-managed weight to
 * that clip's slot only when the weight changes. On fade-out an optional second clip takes over
 * the slot that receives weights. That clip holds the starting weight for its own length, after
 * which the weight blends to zero over the rest of myFadeOutDuration. StopImpl stops both slots.
 */
using UnityEngine;

/// <summary>
/// 使用动画的播放方式
/// 动画播放是单向的，一旦开始播放，外部应定时更新权重（不能跳跃playable的时间点），根据权重安排播放表现
/// Q：为何不能随意指定动画时间呢？
/// A：权重是针对一个角色播动画，但如果多个动画播放里再交替播放的时候，一旦两个动画都开始播放了，则各自的动画时间计算是有备份地（只有一个动画生效），
/// 这还包括播放器也必须跟随这两个动画播放同步，不能跳跃时间，如果播放器与动画不同步，则角色动作就会变得不连续。
/// 
/// 比如A动画播放一半跳到动画结尾，而在这个时刻B动画开始播放，则会出现严重问题：
/// 1、先播放权重显示A到0.5，B到0.5 但实际角色是定格在动画中间，而shader过度是会出现跳跃
/// 2、很快A又变为0 B变为1 由于动画已经结束，播放器的时间一样会暂停在结束时刻 这时候权重就算更新到正确的了，表现会比较怪异，同样会出现跳帧
/// </summary>
[MyPlayableApply(typeof(AnimationController))]
public class MyPlayableAnim : MyPlayable
{
    public AnimationClip myClip;
    [Tooltip("如果配置了，则fadeout期间会先播放该动画，然后再融合淡出")]
    public AnimationClip myFadeOutClip;
    [Tooltip("对于非循环动画，如果需要使用动画本身的长度，则保持默认-1")]
    public float myDuration = -1;
    AnimationController myAnimationController;
    int myIndex;
    int myMainIndex;
    float myPreWeight;
    protected override void InitImpl()
    {
        myAnimationController = myApplyComponent as AnimationController;
    }
    protected override void PlayImpl()
    {
        // Resetting to 0 makes the first nonzero managed weight get pushed to the controller.
        myPreWeight = 0;
        myIndex = myAnimationController.PlayClip(myClip, mySpeed);
        myMainIndex = myIndex;
    }

    protected override void FadeOutImpl()
    {
        if(myFadeOutClip!=null)
        {
            // myIndex now points at the fade-out clip's slot, while myMainIndex keeps the main
            // clip's slot so that StopImpl can stop both.
            myIndex = myAnimationController.PlayClip(myFadeOutClip,mySpeed);
            myPreWeight = 0;
        }

    }

    protected override float GetFadeOutWeight(float startTime, float time)
    {
        if (myFadeOutClip!=null)
        {
            float startWeight = GetFadeInWeight(startTime);
            //fadeout动画
            float length = myFadeOutClip.length;
            if(time <= length)
            {
                return startWeight;
            }
            //融合淡出
            return Mathf.Max(0,startWeight * (1 - (time - length)/(myFadeOutDuration-length)));
        }
        return base.GetFadeOutWeight(startTime,time);
    }
    protected override bool ProcessFrameImpl(float deltaTime)
    {
        if(myPreWeight != myManagedWeight)
        {
            myAnimationController.SetClipWeight(myIndex, myManagedWeight);
            myPreWeight = myManagedWeight;
        }
       
        return false;
    }

    protected override void StopImpl()
    {
        myAnimationController.StopClip(myIndex);
        if (myMainIndex != myIndex)
        {
            myAnimationController.StopClip(myMainIndex);
        }
    }

    public override float GetDuration()
    {
        // A positive myDuration always wins. A negative one takes the length of a non-looping clip
        // but stays negative, and so open-ended, for a looping clip.
        if (myClip != null && myDuration < 0)
        {
            if (myClip.isLooping)
            {
                return myDuration;
            }
            else
            {
                return myClip.length;
            }
        }
        return myDuration;
    }
}
