// Stand-in for UnityEngine.Animator, its controller asset and state-machine behaviours, and
// AnimationCurve: animation only plays here, so the Animator keeps its parameters; AnimationCurve
// evaluates its keys as Unity does (Hermite between keys).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class RuntimeAnimatorController : Object { }

	public class Animator : Behaviour
	{
		[SerializeField] private RuntimeAnimatorController myController;
		private readonly Dictionary<string, object> myParameters = new Dictionary<string, object>();

		public RuntimeAnimatorController runtimeAnimatorController
		{
			get => myController;
			set => myController = value;
		}

		public float speed { get; set; } = 1f;

		public void Play(string stateName) => Play(stateName, -1, float.NegativeInfinity);

		/// <summary>
		/// Does nothing here. Unity switches the layer to the named state.
		/// </summary>
		public void Play(string stateName, int layer, float normalizedTime = float.NegativeInfinity) { }

		public void SetBool(string name, bool value) => myParameters[name] = value;

		public bool GetBool(string name) => myParameters.TryGetValue(name, out var v) && v is bool b && b;

		public void SetFloat(string name, float value) => myParameters[name] = value;

		public float GetFloat(string name) => myParameters.TryGetValue(name, out var v) && v is float f ? f : 0f;

		/// <summary>
		/// The trigger is stored as true and never reset here. Unity clears a trigger when a
		/// transition consumes it.
		/// </summary>
		public void SetTrigger(string name) => myParameters[name] = true;
	}

	public struct AnimatorStateInfo
	{
	}

	public abstract class StateMachineBehaviour : Object
	{
		public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }

		public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex, Animations.AnimatorControllerPlayable controller) { }
	}

	[Serializable]
	public struct Keyframe
	{
		public float time;
		public float value;
		public float inTangent;
		public float outTangent;

		public Keyframe(float time, float value) : this(time, value, 0f, 0f) { }

		public Keyframe(float time, float value, float inTangent, float outTangent)
		{
			this.time = time;
			this.value = value;
			this.inTangent = inTangent;
			this.outTangent = outTangent;
		}
	}

	[Serializable]
	public class AnimationCurve
	{
		public Keyframe[] keys = new Keyframe[0];

		public AnimationCurve(params Keyframe[] keys)
		{
			this.keys = keys ?? new Keyframe[0];
			Array.Sort(this.keys, (a, b) => a.time.CompareTo(b.time));
		}

		public int length => keys.Length;

		public Keyframe this[int index] => keys[index];

		/// <summary>The curve's value at a time; outside the keys it holds the end values.</summary>
		public float Evaluate(float time)
		{
			if (keys.Length == 0)
			{
				return 0f;
			}
			if (time <= keys[0].time)
			{
				return keys[0].value;
			}
			for (var i = 1; i < keys.Length; i++)
			{
				var k0 = keys[i - 1];
				var k1 = keys[i];
				if (time <= k1.time)
				{
					var dt = k1.time - k0.time;
					if (dt <= 0f)
					{
						return k1.value;
					}
					var t = (time - k0.time) / dt;
					var t2 = t * t;
					var t3 = t2 * t;
					return (2f * t3 - 3f * t2 + 1f) * k0.value + (t3 - 2f * t2 + t) * dt * k0.outTangent
						+ (-2f * t3 + 3f * t2) * k1.value + (t3 - t2) * dt * k1.inTangent;
				}
			}
			return keys[keys.Length - 1].value;
		}
	}
}
