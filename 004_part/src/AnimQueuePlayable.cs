/*
 * Plays a list of animation clips one after another, looping, inside a playable graph. Initialize
 * builds a mixer with one clip playable per input and feeds it into the owner's single input.
 * PrepareFrame counts down the current clip's length each frame. When the countdown runs out, it
 * moves to the next input, rewinds it, and gives it sole weight.
 */
using UnityEngine;
using UnityEngine.Animations;
using UnityEngine.Playables;
public class AnimQueuePlayable : PlayableBehaviour
{
    /// <summary>
    /// Starts at -1 because the timer starts at 0, so the first PrepareFrame advances to clip 0.
    /// </summary>
    int m_CurrentClipIndex = -1;

    float m_TimeToNextClip = 0f;
    Playable mixer;

    public void Initialize(AnimationClip[] clipsToPlay, Playable owner, PlayableGraph graph)
    {
        owner.SetInputCount(1);
        mixer = AnimationMixerPlayable.Create(graph, clipsToPlay.Length);
        graph.Connect(mixer, 0, owner, 0);
        owner.SetInputWeight(0, 1f);
        for (int i = 0; i < mixer.GetInputCount(); i++)
        {
            graph.Connect(AnimationClipPlayable.Create(graph, clipsToPlay[i]), 0, mixer, i);
            // Every input starts at weight 1, and the first PrepareFrame zeroes all but the
            // current one.
            mixer.SetInputWeight(i, 1f);
        }
    }


    public override void PrepareFrame(Playable owner, FrameData info)
    {
        if (mixer.GetInputCount() == 0)
            return;

        m_TimeToNextClip -= info.deltaTime;
        if (m_TimeToNextClip <= 0f)
        {
            m_CurrentClipIndex++;
            // Wraps around: with 3 clips, index 2 advances to 3, which resets to 0.
            if (m_CurrentClipIndex >= mixer.GetInputCount())
            {
                m_CurrentClipIndex = 0;
            }

            AnimationClipPlayable montage = (AnimationClipPlayable) mixer.GetInput(m_CurrentClipIndex);
            montage.SetTime(0);
            m_TimeToNextClip = montage.GetAnimationClip().length;
        }

        for (int i = 0; i < mixer.GetInputCount(); ++i)
        {
            if (i == m_CurrentClipIndex)
                mixer.SetInputWeight(i, 1);
            else
                mixer.SetInputWeight(i, 0);
        }
    }
}
