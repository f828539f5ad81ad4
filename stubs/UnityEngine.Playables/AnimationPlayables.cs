// Stand-in for UnityEngine.Animations' playables (AnimationClipPlayable, AnimationMixerPlayable,
// AnimatorControllerPlayable, AnimationPlayableOutput) and UnityEngine.Playables'
// AnimationPlayableUtilities: playables of the stand-in graph that keep their clip, controller or
// animator; nothing is animated.
using UnityEngine.Animations;
using UnityEngine.Playables;

namespace UnityEngine.Animations
{
	public struct AnimationClipPlayable : IPlayable
	{
		private readonly PlayableHandle myHandle;

		private AnimationClipPlayable(PlayableHandle handle) => myHandle = handle;

		public PlayableHandle GetHandle() => myHandle;

		public static AnimationClipPlayable Create(PlayableGraph graph, AnimationClip clip)
		{
			return new AnimationClipPlayable(new PlayableHandle(graph.AddNode(0, null, clip)));
		}

		public AnimationClip GetAnimationClip() => myHandle.myNode.myAsset as AnimationClip;

		public static implicit operator Playable(AnimationClipPlayable playable) => new Playable(playable.myHandle.myNode);

		public static explicit operator AnimationClipPlayable(Playable playable) => new AnimationClipPlayable(playable.GetHandle());
	}

	public struct AnimationMixerPlayable : IPlayable
	{
		private readonly PlayableHandle myHandle;

		private AnimationMixerPlayable(PlayableHandle handle) => myHandle = handle;

		public PlayableHandle GetHandle() => myHandle;

		/// <summary>
		/// normalizeWeights is ignored here, unlike Unity, where true makes the mixer normalize its
		/// input weights.
		/// </summary>
		public static AnimationMixerPlayable Create(PlayableGraph graph, int inputCount = 0, bool normalizeWeights = false)
		{
			return new AnimationMixerPlayable(new PlayableHandle(graph.AddNode(inputCount)));
		}

		public static implicit operator Playable(AnimationMixerPlayable playable) => new Playable(playable.myHandle.myNode);
	}

	public struct AnimatorControllerPlayable : IPlayable
	{
		private readonly PlayableHandle myHandle;

		private AnimatorControllerPlayable(PlayableHandle handle) => myHandle = handle;

		public PlayableHandle GetHandle() => myHandle;

		public static AnimatorControllerPlayable Create(PlayableGraph graph, RuntimeAnimatorController controller)
		{
			return new AnimatorControllerPlayable(new PlayableHandle(graph.AddNode(0, null, controller)));
		}

		public static implicit operator Playable(AnimatorControllerPlayable playable) => new Playable(playable.myHandle.myNode);
	}

	public struct AnimationPlayableOutput
	{
		private Animator myTarget;
		private Playable mySource;

		public static AnimationPlayableOutput Create(PlayableGraph graph, string name, Animator target)
		{
			// The graph and name are ignored and the output is added to no graph, unlike Unity,
			// where Create registers the output in the given graph.
			return new AnimationPlayableOutput { myTarget = target };
		}

		public void SetSourcePlayable<V>(V value) where V : struct, IPlayable
		{
			mySource = new Playable(value.GetHandle().myNode);
		}
	}
}

namespace UnityEngine.Playables
{
	public static class AnimationPlayableUtilities
	{
		/// <summary>Makes a graph that plays the clip on the animator, and starts it.</summary>
		public static AnimationClipPlayable PlayClip(Animator animator, AnimationClip clip, out PlayableGraph graph)
		{
			graph = PlayableGraph.Create();
			var output = AnimationPlayableOutput.Create(graph, "AnimationClip", animator);
			var playable = AnimationClipPlayable.Create(graph, clip);
			output.SetSourcePlayable(playable);
			graph.Play();
			return playable;
		}
	}
}
