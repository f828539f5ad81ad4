// Stand-in for DOTween's entry points (DG.Tweening.DOTween, TweenSettingsExtensions,
// TweenExtensions) and its update loop: as in the plugin, a hidden "[DOTween]" object kept across
// scene loads updates the playing tweens in its Update, so they advance with the frame step
// (Time.deltaTime). Destroying that object (EngineLoop.Reset) kills every tween.
using System;
using System.Collections.Generic;
using DG.Tweening.Core;
using UnityEngine;

namespace DG.Tweening
{
	public static class DOTween
	{
		public static TweenerCore<int> To(DOGetter<int> getter, DOSetter<int> setter, int endValue, float duration)
		{
			return TweenManager.Add(new TweenerCore<int>(getter, setter, endValue, duration, (a, b, t) => (int)Math.Round(a + (b - a) * t)));
		}

		public static Sequence Sequence() => TweenManager.Add(new Sequence());

		/// <summary>Completes the tweens of a target; withCallbacks is for the callbacks inside sequences.</summary>
		public static int Complete(object targetOrId, bool withCallbacks = false)
		{
			var tweens = TweenManager.OfTarget(targetOrId);
			foreach (var t in tweens)
			{
				t.Complete(withCallbacks);
			}
			// Counts every active tween found on the target, including any that Complete skipped
			// because it was already complete or loops forever; DOTween returns only the number of
			// tweens it actually completed.
			return tweens.Count;
		}

		public static int Restart(object targetOrId)
		{
			var tweens = TweenManager.OfTarget(targetOrId);
			foreach (var t in tweens)
			{
				t.Restart();
			}
			return tweens.Count;
		}
	}

	public static class TweenSettingsExtensions
	{
		public static T SetEase<T>(this T t, Ease ease) where T : Tween
		{
			t.myEase = ease;
			return t;
		}

		public static T OnUpdate<T>(this T t, TweenCallback action) where T : Tween
		{
			t.myOnUpdate = action;
			return t;
		}

		public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
		{
			t.myOnComplete = action;
			return t;
		}

		public static Sequence Append(this Sequence s, Tween t)
		{
			s.Add(new Sequence.Item { myStart = s.myDuration, myTween = t });
			return s;
		}

		public static Sequence AppendInterval(this Sequence s, float interval)
		{
			s.myDuration += interval;
			return s;
		}

		public static Sequence AppendCallback(this Sequence s, TweenCallback callback)
		{
			s.Add(new Sequence.Item { myStart = s.myDuration, myCallback = callback });
			return s;
		}
	}

	public static class TweenExtensions
	{
		public static T Play<T>(this T t) where T : Tween
		{
			if (t.myActive && t.myParent == null)
			{
				t.myPlaying = true;
			}
			return t;
		}

		public static void Kill(this Tween t)
		{
			if (t.myActive && t.myParent == null)
			{
				TweenManager.Kill(t);
			}
		}

		public static void Complete(this Tween t) => t.Complete(false);

		/// <summary>Jumps to the end and fires OnComplete; withCallbacks is for the callbacks inside a sequence.</summary>
		internal static void Complete(this Tween t, bool withCallbacks)
		{
			if (!t.myActive || t.myParent != null || t.myComplete || t.myLoops < 0)
			{
				return;
			}
			var seq = t as Sequence;
			if (seq != null)
			{
				seq.myMuteInner = !withCallbacks;
			}
			try
			{
				t.Goto(t.FullDuration, false);
			}
			finally
			{
				if (seq != null)
				{
					seq.myMuteInner = false;
				}
			}
		}

		internal static void Restart(this Tween t)
		{
			if (!t.myActive || t.myParent != null)
			{
				return;
			}
			t.Rewind();
			t.myPlaying = true;
		}
	}

	internal static class TweenManager
	{
		private static readonly List<Tween> ourTweens = new List<Tween>();
		private static DOTweenComponent ourRunner;

		public static T Add<T>(T t) where T : Tween
		{
			if (ourRunner == null)
			{
				var go = new GameObject("[DOTween]");
				UnityEngine.Object.DontDestroyOnLoad(go);
				ourRunner = go.AddComponent<DOTweenComponent>();
			}
			ourTweens.Add(t);
			return t;
		}

		public static void Remove(Tween t) => ourTweens.Remove(t);

		public static void Kill(Tween t)
		{
			t.myActive = false;
			t.myPlaying = false;
			ourTweens.Remove(t);
		}

		public static List<Tween> OfTarget(object target) => ourTweens.FindAll(t => t.myActive && t.myTarget != null && ReferenceEquals(t.myTarget, target));

		public static void Update(float deltaTime)
		{
			foreach (var t in ourTweens.ToArray())
			{
				if (!t.myActive || !t.myPlaying || t.myComplete)
				{
					continue;
				}
				try
				{
					t.Goto(t.myElapsed + deltaTime);
				}
				catch (Exception e)
				{
					Debug.LogException(e);
				}
			}
		}

		public static void KillAll()
		{
			foreach (var t in ourTweens.ToArray())
			{
				Kill(t);
			}
		}
	}

	/// <summary>The hidden object that updates the tweens once a frame.</summary>
	internal sealed class DOTweenComponent : MonoBehaviour
	{
		private void Update() => TweenManager.Update(Time.deltaTime);

		private void OnDestroy() => TweenManager.KillAll();
	}
}
