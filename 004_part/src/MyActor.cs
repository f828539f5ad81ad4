/*
 * Builds a PlayableGraph that drives the Animator through a two-input mixer, with the default clip
 * on input 0 at full weight. SetDefClip loads a new default clip into the unused input and
 * cross-fades to it in a coroutine. When the fade finishes, the old clip's playable is destroyed
 * and myDefAnimIndex toggles between 0 and 1. The graph is destroyed with the component.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Animations;
using UnityEngine.Playables;

/// <summary>
/// 实体演员类，负责动画的处理，使用动画播放图，以提供最大的灵活性
/// playable通过该类暴露的方法来控制演员的动画播放
/// 
/// 该脚本负责播放默认的待机动画
/// </summary>
public class MyActor : MonoBehaviour
{
    public Animator myAnimator;
    public AnimationClip myDefAnim;

    PlayableGraph myGraph;
    AnimationPlayableOutput myAnimOutput;
    AnimationMixerPlayable myAnimMixer;
    AnimationClipPlayable myDefAnimPlayable;
    int myDefAnimIndex;
    void Awake()
    {
        myGraph = PlayableGraph.Create();
        myAnimOutput = AnimationPlayableOutput.Create(myGraph,"anim_output",myAnimator);
        // Two inputs are enough: one for the current default clip and one for the clip fading in.
        myAnimMixer = AnimationMixerPlayable.Create(myGraph, 2,false);
        myAnimOutput.SetSourcePlayable(myAnimMixer);

        myDefAnimPlayable = AnimationClipPlayable.Create(myGraph, myDefAnim);
        myGraph.Connect(myDefAnimPlayable, 0, myAnimMixer, 0);
        myDefAnimIndex = 0;
        myAnimMixer.SetInputWeight(0, 1);

        myGraph.Play();

    }

    void OnDestroy()
    {
        if (myGraph.IsValid())
        {
            myGraph.Destroy();
        }
    }

    public void SetDefClip(AnimationClip clip)
    {
        var playable = AnimationClipPlayable.Create(myGraph, clip);
        var mixer = myAnimMixer;
        // Picks the other input, so with the default on 0 the new clip goes on 1.
        int targetIndex = myDefAnimIndex == 0 ? 1 : 0;
        // Stopping an unfinished fade keeps it from writing weights, or destroying its source, on
        // the input reused here. Any playable left on the target by that fade is then destroyed.
        StopAllCoroutines();
        var previous = mixer.GetInput(targetIndex);
        if (previous.IsValid())
        {
            myGraph.Disconnect(mixer, targetIndex);
            myGraph.DestroyPlayable(previous);
        }
        myGraph.Connect(playable, 0, mixer, targetIndex);
        StartCoroutine(FadeAnim(mixer, myDefAnimIndex, targetIndex));
        myDefAnimIndex = targetIndex;
    }

    IEnumerator FadeAnim(AnimationMixerPlayable mixer,int sourceIndex, int targetIndex,
        bool destroySource = true,float fadeTime = 0.15f)
    {
        // Time starts at one deltaTime and the loop adds another before its first use. With
        // deltaTime 0.05 and fadeTime 0.15 the weights are 0.67, then 1.0 on the next frame.
        float time = Time.deltaTime;
        while (true)
        {
            time += Time.deltaTime;
            float ret = time / fadeTime;
            ret = Mathf.Min(ret, 1);

            myAnimMixer.SetInputWeight(targetIndex, ret);
            myAnimMixer.SetInputWeight(sourceIndex, 1-ret);
            if(ret>=1)
            {
                break;
            }
            yield return null;
        }
        if(destroySource)
        {
            // Once the target has full weight, the source input is disconnected and its playable
            // destroyed, which frees it for the next SetDefClip.
            var source = myAnimMixer.GetInput(sourceIndex);
            myGraph.Disconnect(mixer, sourceIndex);
            myGraph.DestroyPlayable(source);
        }
    }

}
