// Stand-in for UnityEngine.Playables' PlayableDirector and PlayableAsset: the director keeps its
// asset, bindings, time, modes and play state; nothing is played.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Playables
{
	public enum DirectorWrapMode
	{
		None = 2
	}

	public struct PlayableBinding
	{
		public string streamName { get; set; }
		public Object sourceObject { get; set; }
	}

	public abstract class PlayableAsset : Object
	{
		public abstract Playable CreatePlayable(PlayableGraph graph, GameObject owner);

		public virtual double duration => double.PositiveInfinity;

		public virtual IEnumerable<PlayableBinding> outputs => Enumerable.Empty<PlayableBinding>();
	}

	public class PlayableDirector : Behaviour
	{
		private readonly Dictionary<Object, Object> myBindings = new Dictionary<Object, Object>();

		public PlayableAsset playableAsset { get; set; }
		public DirectorUpdateMode timeUpdateMode { get; set; } = DirectorUpdateMode.GameTime;
		public DirectorWrapMode extrapolationMode { get; set; } = DirectorWrapMode.None;
		public double time { get; set; }
		public double duration => playableAsset != null ? playableAsset.duration : 0d;
		internal bool myPlaying;

		public void SetGenericBinding(Object key, Object value) => myBindings[key] = value;

		public void Play() => myPlaying = true;

		public void Stop()
		{
			myPlaying = false;
			time = 0d;
		}

		/// <summary>
		/// Does nothing in this stub, unlike Unity, where Evaluate samples the timeline at the
		/// current time and applies the result.
		/// </summary>
		public void Evaluate()
		{
		}
	}
}
