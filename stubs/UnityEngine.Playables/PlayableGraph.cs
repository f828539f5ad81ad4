// Stand-in for UnityEngine.Playables' graph (PlayableGraph, Playable, PlayableExtensions,
// ScriptPlayable<T>, PlayableBehaviour, FrameData): the graph keeps its playables, their input
// ports and weights, time and speed, and whether it plays. Nothing is animated; Evaluate moves the
// playables' time and calls PrepareFrame of their behaviours.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Playables
{
	public enum DirectorUpdateMode
	{
		DSPClock,
		GameTime,
		UnscaledGameTime,
		Manual
	}

	internal sealed class GraphData
	{
		public readonly List<PlayableNode> myNodes = new List<PlayableNode>();
		public bool myPlaying;
		public bool myDestroyed;
		public DirectorUpdateMode myUpdateMode = DirectorUpdateMode.GameTime;
	}

	internal sealed class PlayableNode
	{
		public GraphData myGraph;
		public readonly List<PlayableNode> myInputs = new List<PlayableNode>();
		public readonly List<float> myWeights = new List<float>();
		public double myTime;
		public double mySpeed = 1d;
		public bool myDestroyed;
		public PlayableBehaviour myBehaviour;
		/// <summary>What the playable plays (a clip, a controller), for the Animations playables.</summary>
		public object myAsset;

		public void SetInputCount(int count)
		{
			while (myInputs.Count < count)
			{
				myInputs.Add(null);
				myWeights.Add(0f);
			}
			myInputs.RemoveRange(count, myInputs.Count - count);
			myWeights.RemoveRange(count, myWeights.Count - count);
		}

		public void Destroy()
		{
			myDestroyed = true;
			foreach (var node in myGraph.myNodes)
			{
				for (var i = 0; i < node.myInputs.Count; i++)
				{
					if (node.myInputs[i] == this)
					{
						node.myInputs[i] = null;
					}
				}
			}
			myGraph.myNodes.Remove(this);
		}
	}

	public struct PlayableHandle
	{
		internal PlayableNode myNode;

		internal PlayableHandle(PlayableNode node) => myNode = node;

		internal bool IsValid() => myNode != null && !myNode.myDestroyed && !myNode.myGraph.myDestroyed;
	}

	public interface IPlayable
	{
		PlayableHandle GetHandle();
	}

	public struct Playable : IPlayable
	{
		private readonly PlayableHandle myHandle;

		internal Playable(PlayableNode node) => myHandle = new PlayableHandle(node);

		public PlayableHandle GetHandle() => myHandle;
	}

	public struct FrameData
	{
		public float deltaTime { get; internal set; }
	}

	public abstract class PlayableBehaviour
	{
		public virtual void PrepareFrame(Playable playable, FrameData info) { }
	}

	public struct ScriptPlayable<T> : IPlayable where T : PlayableBehaviour, new()
	{
		private readonly PlayableHandle myHandle;

		private ScriptPlayable(PlayableNode node) => myHandle = new PlayableHandle(node);

		public PlayableHandle GetHandle() => myHandle;

		/// <summary>The playable's behaviour is a copy of the template's fields.</summary>
		public static ScriptPlayable<T> Create(PlayableGraph graph, T template, int inputCount = 0)
		{
			var behaviour = template == null ? new T() : (T)template.GetType().GetMethod("MemberwiseClone", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(template, null);
			var node = graph.AddNode(inputCount, behaviour);
			return new ScriptPlayable<T>(node);
		}

		public static implicit operator Playable(ScriptPlayable<T> playable) => new Playable(playable.myHandle.myNode);
	}

	public struct PlayableGraph
	{
		private GraphData myData;

		public static PlayableGraph Create() => new PlayableGraph { myData = new GraphData() };

		internal PlayableNode AddNode(int inputCount, PlayableBehaviour behaviour = null, object asset = null)
		{
			var node = new PlayableNode { myGraph = myData, myBehaviour = behaviour, myAsset = asset };
			node.SetInputCount(inputCount);
			myData.myNodes.Add(node);
			return node;
		}

		public bool IsValid() => myData != null && !myData.myDestroyed;

		public bool IsPlaying() => IsValid() && myData.myPlaying;

		/// <summary>
		/// Only the flag changes. Nothing here advances a playing graph, so time moves only through
		/// Evaluate. Unity evaluates a playing graph each frame by its update mode, unless that
		/// mode is Manual.
		/// </summary>
		public void Play() => myData.myPlaying = true;

		public void Stop() => myData.myPlaying = false;

		public void Destroy()
		{
			myData.myDestroyed = true;
			foreach (var node in myData.myNodes)
			{
				node.myDestroyed = true;
			}
			myData.myNodes.Clear();
		}

		public void SetTimeUpdateMode(DirectorUpdateMode value) => myData.myUpdateMode = value;

		/// <summary>Moves every playable's time by deltaTime times its speed and prepares its behaviour's frame.</summary>
		public void Evaluate(float deltaTime = 0f)
		{
			// Every live playable of the graph gets PrepareFrame, in the order it was added,
			// whether or not it is connected, and ProcessFrame is never called. Unity evaluates
			// only the playables an output reaches.
			foreach (var node in myData.myNodes.ToArray())
			{
				if (node.myDestroyed)
				{
					continue;
				}
				node.myTime += deltaTime * node.mySpeed;
				node.myBehaviour?.PrepareFrame(new Playable(node), new FrameData { deltaTime = deltaTime });
			}
		}

		public bool Connect<U, V>(U source, int sourceOutputPort, V destination, int destinationInputPort) where U : struct, IPlayable where V : struct, IPlayable
		{
			// The source output port is ignored here and the result is always true. Unity connects
			// through the given output port of the source.
			var to = destination.GetHandle().myNode;
			if (to.myInputs.Count <= destinationInputPort)
			{
				to.SetInputCount(destinationInputPort + 1);
			}
			to.myInputs[destinationInputPort] = source.GetHandle().myNode;
			return true;
		}

		public void Disconnect<U>(U input, int inputPort) where U : struct, IPlayable
		{
			input.GetHandle().myNode.myInputs[inputPort] = null;
		}

		public void DestroyPlayable<U>(U playable) where U : struct, IPlayable
		{
			if (playable.GetHandle().IsValid())
			{
				playable.GetHandle().myNode.Destroy();
			}
		}

		/// <summary>Destroys the playable and everything that feeds it; an empty port is left alone.</summary>
		public void DestroySubgraph<U>(U playable) where U : struct, IPlayable
		{
			if (playable.GetHandle().IsValid())
			{
				DestroyTree(playable.GetHandle().myNode);
			}
		}

		private static void DestroyTree(PlayableNode node)
		{
			foreach (var input in node.myInputs.Where(i => i != null && !i.myDestroyed).ToArray())
			{
				DestroyTree(input);
			}
			node.Destroy();
		}
	}

	public static class PlayableExtensions
	{
		public static void SetInputWeight<U>(this U playable, int inputIndex, float weight) where U : struct, IPlayable
		{
			playable.GetHandle().myNode.myWeights[inputIndex] = weight;
		}

		public static float GetInputWeight<U>(this U playable, int inputIndex) where U : struct, IPlayable
		{
			return playable.GetHandle().myNode.myWeights[inputIndex];
		}

		/// <summary>The playable connected to the port; an empty port gives an invalid playable.</summary>
		public static Playable GetInput<U>(this U playable, int inputPort) where U : struct, IPlayable
		{
			return new Playable(playable.GetHandle().myNode.myInputs[inputPort]);
		}

		public static bool IsValid<U>(this U playable) where U : struct, IPlayable => playable.GetHandle().IsValid();

		public static int GetInputCount<U>(this U playable) where U : struct, IPlayable => playable.GetHandle().myNode.myInputs.Count;

		public static void SetInputCount<U>(this U playable, int value) where U : struct, IPlayable => playable.GetHandle().myNode.SetInputCount(value);

		/// <summary>Adds a port at the end holding the source, and returns its index.</summary>
		public static int AddInput<U, V>(this U playable, V sourcePlayable, int sourceOutputIndex, float weight = 0f) where U : struct, IPlayable where V : struct, IPlayable
		{
			var node = playable.GetHandle().myNode;
			node.myInputs.Add(sourcePlayable.GetHandle().myNode);
			node.myWeights.Add(weight);
			return node.myInputs.Count - 1;
		}

		/// <summary>Puts the source in the port; the port keeps its weight.</summary>
		public static bool ConnectInput<U, V>(this U playable, int inputIndex, V sourcePlayable, int sourceOutputIndex) where U : struct, IPlayable where V : struct, IPlayable
		{
			playable.GetHandle().myNode.myInputs[inputIndex] = sourcePlayable.GetHandle().myNode;
			return true;
		}

		public static void DisconnectInput<U>(this U playable, int inputPort) where U : struct, IPlayable
		{
			playable.GetHandle().myNode.myInputs[inputPort] = null;
		}

		public static void Destroy<U>(this U playable) where U : struct, IPlayable
		{
			if (playable.GetHandle().IsValid())
			{
				playable.GetHandle().myNode.Destroy();
			}
		}

		public static void SetSpeed<U>(this U playable, double value) where U : struct, IPlayable => playable.GetHandle().myNode.mySpeed = value;

		public static void SetTime<U>(this U playable, double value) where U : struct, IPlayable => playable.GetHandle().myNode.myTime = value;
	}
}
