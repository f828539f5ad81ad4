/*
 * Plays one-shot clips over an Animator's controller through a playable graph. Awake builds a
 * three-input mixer: input 0 holds the controller at full weight, and inputs 1 and 2 take clips.
 * PlayAnim destroys whatever sits on the current clip port, moves to the other clip port, connects
 * the new clip there and gives it sole weight. For a non-looping clip, a coroutine calls StopAnim
 * after the clip's length. StopAnim removes the clip and returns full weight to the controller.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Common;
using UnityEngine;
using UnityEngine.Animations;
using UnityEngine.Playables;

public class AnimationAgent : MonoBehaviour
{
    public Animator myAnimator;
    public PlayableGraph myGraph { get; set; }
    AnimatorControllerPlayable myController;
    AnimationPlayableOutput myOutput;
    AnimationMixerPlayable myMixer;
    /// <summary>
    /// Port 0 is reserved for the controller; only ports 1 and 2 carry clips.
    /// </summary>
    const int MaxMixerPort = 3;
    public float myFadeTime = 0.15f;
    Dictionary<int, AnimationClipPlayable> myPlayableDict = new Dictionary<int, AnimationClipPlayable>();
    /// <summary>
    /// Starts at 1, so the first PlayAnim uses port 2, and later calls alternate 1, 2, 1.
    /// </summary>
    int myCurMixerPort = 1;
    Coroutine myEndAnimCoro;
    void Awake()
    {
        myGraph = PlayableGraph.Create();
        myOutput = AnimationPlayableOutput.Create(myGraph, "output", myAnimator);
        myMixer = AnimationMixerPlayable.Create(myGraph, MaxMixerPort);
        myOutput.SetSourcePlayable(myMixer);
        myController = AnimatorControllerPlayable.Create(myGraph, myAnimator.runtimeAnimatorController);
        myGraph.Connect(myController, 0, myMixer, 0);
        myMixer.SetInputWeight(0, 1);
        for (int i = 1; i < MaxMixerPort;i++)
        {
            myMixer.SetInputWeight(i, 0);
        }
        
    }

    void OnDestroy()
    {
        // The graph is created in Awake and must be destroyed by hand; IsValid guards against a
        // graph that is already gone.
        if (myGraph.IsValid())
        {
            myGraph.Destroy();
        }
    }

    AnimationClipPlayable GetPlayable(int index)
    {
        AnimationClipPlayable playable;
        myPlayableDict.TryGetValue(index, out playable);
        return playable;
    }

    public void PlayAnim(AnimationClip clip, float fadeTime = -1)
    {
        // The clip on the port used last time is destroyed before advancing, so at most one clip
        // is connected at a time.
        RemoveCurPlayable();
        myCurMixerPort++;
        // Example: port 2 plus one gives 3, which is not below MaxMixerPort, so it wraps back to 1
        // and skips the controller's port 0.
        if (myCurMixerPort >= MaxMixerPort)
        {
            myCurMixerPort = 1;
        }

        var animationClipPlayable = AnimationClipPlayable.Create(myGraph, clip);
        myGraph.Connect(animationClipPlayable, 0, myMixer, myCurMixerPort);
        myMixer.SetInputWeight(myCurMixerPort, 1);
        for (int i=0;i < MaxMixerPort; i++)
        {
            if (i == myCurMixerPort)
            {
                continue;
            }

            myMixer.SetInputWeight(i, 0);
        }

        // Looping clips keep playing until the next PlayAnim or StopAnim.
        if (!clip.isLooping)
        {
            myEndAnimCoro = StartCoroutine(DelayStopAnim(clip.length));
        }
    }

    IEnumerator DelayStopAnim(float time)
    {
        yield return new WaitForSeconds(time);
        StopAnim();
    }

    void RemoveCurPlayable()
    {
        // Stops any pending end-of-clip timer, so an earlier clip's timer cannot cut off the clip
        // that replaces it.
        if (myEndAnimCoro != null)
        {
            StopCoroutine(myEndAnimCoro);
        }

        Playable playable = myMixer.GetInput(myCurMixerPort);
        myGraph.DestroySubgraph(playable);
    }

    public void StopAnim()
    {
        RemoveCurPlayable();
        myMixer.SetInputWeight(0, 1);
        for (int i = 1; i < MaxMixerPort; i++)
        {
            myMixer.SetInputWeight(i, 0);
        }
    }

    IEnumerator Fade(int portIndex, float fadeTime)
    {
        List<float> weightList = new List<float>();
        for (int i = 0; i < myMixer.GetInputCount(); i++)
        {
            var weight = myMixer.GetInputWeight(i);
            weightList.Add(weight);
        }

        float time = 0;
        while (time < fadeTime)
        {
            time += Time.deltaTime;

            float weight = Math.Min(1, time / fadeTime);
            for (int i = 0; i < myMixer.GetInputCount();i++)
            {
                
            }

            yield return 0;
        }
    }
}
