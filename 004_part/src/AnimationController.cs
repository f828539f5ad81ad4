/*
 * Layers animation clips over an Animator controller in a graph that is evaluated by hand. Awake
 * moves the Animator's controller into mixer input 0 and clears it from the Animator, so the
 * controller runs only inside the graph. Update advances the graph by deltaTime scaled by mySpeed.
 * PlayClip returns a mixer index, which callers pass to SetClipWeight and StopClip. After either
 * call, the next Update sets input 0 to one minus the sum of the clip weights. The remaining
 * methods set named parameters on the Animator.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Animations;
using UnityEngine.Playables;

public class AnimationController : MonoBehaviour
{
    public Animator myAnimator;
    public PlayableGraph myGraph { get; set; }
    AnimationMixerPlayable myMixer;
    public float mySpeed = 1;

    /// <summary>
    /// Mixer indices currently holding clips; index 0, the controller, is never in it.
    /// </summary>
    List<int> myIndexList = new List<int>();
    bool myWeightDirty;

    void Awake()
    {
        myGraph = PlayableGraph.Create();
        myGraph.SetTimeUpdateMode(DirectorUpdateMode.Manual);
        myMixer = AnimationMixerPlayable.Create(myGraph, 0);
        AnimatorControllerPlayable controller = AnimatorControllerPlayable.Create(myGraph, myAnimator.runtimeAnimatorController);
        myAnimator.runtimeAnimatorController = null;
        myMixer.AddInput(controller, 0, 1f);
        var output = AnimationPlayableOutput.Create(myGraph, "output", myAnimator);
        output.SetSourcePlayable(myMixer);
        myGraph.Play();
    }

    void Update()
    {
        if (myWeightDirty)
        {
            float weightSum = 0;
            foreach (var i in myIndexList)
            {
                weightSum += myMixer.GetInputWeight(i);
            }
            
            // Example: clips at weights 0.3 and 0.5 leave 0.2 for the controller.
            myMixer.SetInputWeight(0, 1f - weightSum);
            myWeightDirty = false;
        }
        
        myGraph.Evaluate(Time.deltaTime * mySpeed);
        
    }

    void OnDestroy()
    {
        myGraph.Destroy();
    }

    public int PlayClip(AnimationClip clip, float speed = 1f)
    {
        var playable = AnimationClipPlayable.Create(myGraph, clip);
        playable.SetSpeed(speed);
        int index = -1;
        // Reuses the lowest free input from 1 upward; with clips at 1 and 2, stopping 1 makes the
        // next clip take 1.
        for (int i = 1; i < myMixer.GetInputCount(); i++)
        {
            if (!myIndexList.Contains(i))
            {
                myMixer.ConnectInput(i, playable, 0);
                index = i;
                break;
            }
        }

        if (index == -1)
        {
            // An input appended here starts at weight 0, so the clip has no effect until
            // SetClipWeight raises it.
            index = myMixer.AddInput(playable, 0);
        }

        myIndexList.Add(index);
        return index;
    }

    public void StopClip(int index)
    {
        Playable input = myMixer.GetInput(index);
        // The index is dropped from the list and flagged dirty, so the controller's weight is
        // recomputed without it on the next Update.
        myMixer.DisconnectInput(index);
        input.Destroy();
        myIndexList.Remove(index);
        myWeightDirty = true;
    }

    public void SetClipWeight(int index, float weight)
    {
        myMixer.SetInputWeight(index, weight);
        myWeightDirty = true;
    }
    

    public void Run(float speed = 0)
    {
        myAnimator.SetFloat("speed", speed);
        myAnimator.SetBool("run", true);
        myAnimator.SetTrigger("run_trigger");
    }

    public void RunUpdateSpeed(float speed)
    {
        myAnimator.SetFloat("speed", speed);
    }

    public void RunEnd()
    {
        myAnimator.SetBool("run", false);
    }

    public void Fly()
    {
        myAnimator.SetBool("fly", true);
    }

    public void FlyEnd()
    {
        myAnimator.SetBool("fly", false);
    }

    public void Damage()
    {
        myAnimator.SetTrigger("damage");
    }

    public void Block()
    {
        myAnimator.SetTrigger("block");
    }
    
    public void Appear()
    {
        myAnimator.SetTrigger("appear");
    }
}
