/*
 * Drives Animator parameters instead of clips. On play it sets the configured bool, float and
 * trigger, skipping any with an empty name. With myEndResumeParam it first records the previous
 * bool and float and puts them back at fade-out or stop, whichever comes first. The Animator comes
 * from an AnimationController apply component, or from the apply component itself when that is an
 * Animator.
 */
using UnityEngine;

[MyPlayableApply(typeof(AnimationController),typeof(Animator))]
public class MyPlayableAnimator : MyPlayable
{
    public string myBoolParam;
    public bool myBoolValue;
    public string myFloatParam;
    public float myFloatValue;
    public string myTriggerParam;
    [Tooltip("-1表示无限持续")]
    public float myDuration = -1;
    [Tooltip("结束时是否将animator参数还原")]
    public bool myEndResumeParam;
    Animator myAnimator ;
    bool myPreBoolValue;
    float myPreFloatValue;
    bool myResumed;
    protected override void InitImpl()
    {
        AnimationController animationController = myApplyComponent as AnimationController;
        if(animationController!=null)
        {
            // The attribute lists AnimationController first, so GetApplyComponent tries it before
            // a bare Animator.
            myAnimator = animationController.myAnimator;
        }else
        {
            myAnimator = myApplyComponent as Animator;
        }
    }

    protected override void PlayImpl()
    {
        // Clearing the flag lets each play restore the parameters once.
        myResumed = false;
        if(!string.IsNullOrEmpty(myBoolParam))
        {
            if(myEndResumeParam)
            {
                myPreBoolValue = myAnimator.GetBool(myBoolParam);
            }
            
            myAnimator.SetBool(myBoolParam, myBoolValue);
        }
        if (!string.IsNullOrEmpty(myFloatParam))
        {
            if (myEndResumeParam)
            {
                myPreFloatValue = myAnimator.GetFloat(myFloatParam);
            }
            
            myAnimator.SetFloat(myFloatParam, myFloatValue);
        }

        if (!string.IsNullOrEmpty(myTriggerParam))
        {
            // A trigger has no value to record, so it is never restored.
            myAnimator.SetTrigger(myTriggerParam);
        }
        
    }

    protected override void FadeOutImpl()
    {
        TryResumeParam();
    }
    void TryResumeParam()
    {
        // Fade-out and stop both call this, and the flag makes the restore happen only once per
        // play.
        if(!myEndResumeParam || myResumed)
        {
            return;
        }
        myResumed = true;
        if (!string.IsNullOrEmpty(myBoolParam))
        {
            myAnimator.SetBool(myBoolParam, myPreBoolValue);
        }
        if (!string.IsNullOrEmpty(myFloatParam))
        {
            myAnimator.SetFloat(myFloatParam, myPreFloatValue);
        }
    }
    protected override void StopImpl()
    {
        TryResumeParam();
    }
    public override float GetDuration()
    {
        // The default of -1 is open-ended, and this class never requests a fade-out itself, so it
        // ends only through Stop.
        return myDuration;
    }
}
