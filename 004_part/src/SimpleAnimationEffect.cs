using UnityEngine;
using UnityEngine.Playables;

/// <summary>
/// 适合于使用Animator组件，播放单一动画(AnimationClip)
/// </summary>
public class SimpleAnimationEffect : MonoBehaviour
{
    public bool myPlayOnAwake = false;

    public Animator myAnimator;

    public AnimationClip myClip;

    private PlayableGraph myGraph;

    void Awake()
    {
        if (myPlayOnAwake)
        {
            Play();
        }
    }

    public void Play()
    {
        // Each call destroys the previous graph and builds a new one, so Stop and IsPlaying only see the
        // graph from the latest Play.
        if (myGraph.IsValid())
        {
            myGraph.Destroy();
        }
        AnimationPlayableUtilities.PlayClip(myAnimator, myClip, out myGraph);
    }

    void OnDestroy()
    {
        if (myGraph.IsValid())
        {
            myGraph.Destroy();
        }
    }

    public float Length
    {
        get
        {
            if (myClip != null)
            {
                return myClip.length;
            }
            return 0;
        }
    }

    public void Stop()
    {
        // Before the first Play the graph is still default and invalid, so Stop does nothing.
        if (!myGraph.IsValid())
        {
            return;
        }
        myGraph.Stop();
    }

    public bool IsPlaying()
    {
        // Without a valid graph the clip counts as not playing.
        if (!myGraph.IsValid())
        {
            return false;
        }
        return myGraph.IsPlaying();
    }
}
