/*
 * Plays myClipList in order on an AnimationController. The next clip starts once Time reaches the
 * sum of the lengths before it, and only one slot is kept playing because each new clip stops the
 * previous one. Managed weight is pushed to the current slot when it changes. An optional fade-out
 * clip replaces the current clip during fade-out, and the total length becomes the duration unless
 * myDuration is set.
 */
using System.Collections.Generic;
using UnityEngine;

[MyPlayableApply(typeof(AnimationController))]
public class MyPlayableAnimSeq : MyPlayable
{
    public List<AnimationClip> myClipList;
    [Tooltip("如果配置了，则fadeout期间会先播放该动画，然后再融合淡出")]
    public AnimationClip myFadeOutClip;

    [Tooltip("对于非循环动画，如果需要使用动画本身的长度，则保持默认-1")]
    public float myDuration = -1;
    AnimationController myAnimationController;
    int myIndex = -1;

    List<float> myListStartTimes = new List<float>();
    float myPreWeight;
    int myClipIndex;
    protected override void InitImpl()
    {
        myAnimationController = myApplyComponent as AnimationController;
        {
            // Clip lengths 1.0, 0.5 and 2.0 give start times 0, 1.0 and 1.5 and a duration of 3.5.
            float duration = 0;
            myListStartTimes.Add(0);
            for (int i=0;i< myClipList.Count;i++)
            {
                var clip = myClipList[i];
                //如果存在循环动画则表示不定时长
                if (clip.isLooping)
                {
                    // On reaching a looping clip the method returns with start times recorded only
                    // up to it, so clips after it are never switched to, and myDuration stays at
                    // its configured value.
                    return;
                }
                duration += clip.length;
                if (i != myClipList.Count - 1)
                {
                    myListStartTimes.Add(duration);
                }
            }
            if (myDuration < 0)
            {
                myDuration = duration;
            }
        }
        
    }
    protected override void PlayImpl()
    {
        // Clip 0 starts right away and the index moves to 1, so ProcessFrameImpl next compares
        // Time with the second start time.
        DoPlayClip(myClipList[0]);
        myClipIndex ++;
    }

    protected override void FadeOutImpl()
    {
        if(myFadeOutClip!=null)
        {
            DoPlayClip(myFadeOutClip);
        }
    }

    void DoPlayClip(AnimationClip clip)
    {
        // The initial value of -1 means no clip is playing yet, so nothing is stopped on the first
        // call.
        if(myIndex>0)
        {
            myAnimationController.StopClip(myIndex);
        }
        myIndex = myAnimationController.PlayClip(clip, mySpeed);
        // Resetting forces the managed weight onto the new slot on the next frame.
        myPreWeight = 0;
    }

    protected override float GetFadeOutWeight(float startTime, float time)
    {
        if (myFadeOutClip != null)
        {
            float startWeight = GetFadeInWeight(startTime);
            //fadeout动画
            float length = myFadeOutClip.length;
            if (time <= length)
            {
                return startWeight;
            }
            //融合淡出
            return Mathf.Max(0, startWeight * (1 - (time - length) / (myFadeOutDuration - length)));
        }
        return base.GetFadeOutWeight(startTime, time);
    }
    protected override bool ProcessFrameImpl(float deltaTime)
    {
        // At most one clip change happens per frame.
        if(myClipIndex < myListStartTimes.Count && Time >= myListStartTimes[myClipIndex])
        {
            DoPlayClip(myClipList[myClipIndex]);
            myClipIndex++;
        }

        if (myPreWeight != myManagedWeight)
        {
            myAnimationController.SetClipWeight(myIndex, myManagedWeight);
            myPreWeight = myManagedWeight;
        }
        return false;
    }

    protected override void StopImpl()
    {
        myAnimationController.StopClip(myIndex);
        // Resetting the clip index lets a replay start again from the first clip.
        myClipIndex = 0;
    }

    public override float GetDuration()
    {
        return myDuration;
    }
}
