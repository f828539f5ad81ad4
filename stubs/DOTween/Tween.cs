// Stand-in for DOTween's tweens (DG.Tweening Tween, Tweener, Sequence): a tween waits its delay,
// runs its duration (times its loops) as the frames step, sets its value through the ease and
// fires OnUpdate each update, then OnComplete; an auto-killed tween goes when complete. A tween
// appended to a Sequence is run by the sequence and can't be controlled by itself, as the plugin
// documents.
using System;
using System.Collections.Generic;

namespace DG.Tweening
{
	public delegate void TweenCallback();

	/// <summary>The eases that the code names; the plugin's default is OutQuad.</summary>
	public enum Ease
	{
		Linear,
		OutQuad
	}

	public abstract class Tween
	{
		internal object myTarget;
		internal float myDelay;
		internal float myDuration;
		internal int myLoops = 1;
		internal Ease myEase = Ease.OutQuad;
		internal bool myAutoKill = true;
		internal bool myActive = true;
		internal bool myPlaying = true;
		internal bool myStarted;
		internal bool myComplete;
		internal bool myMuted;
		internal float myElapsed;
		internal Sequence myParent;
		internal TweenCallback myOnUpdate;
		internal TweenCallback myOnComplete;
		private int myGotoCount;

		internal float FullDuration => myLoops < 0 ? float.PositiveInfinity : myDelay + myDuration * myLoops;

		/// <summary>Reads the start value when the delay is over.</summary>
		internal abstract void Startup();

		/// <summary>Shows the tween at a time within the current loop.</summary>
		internal abstract void Apply(float position, int loop);

		/// <summary>Resets the tween to its start, before a restart.</summary>
		internal virtual void Rewind()
		{
			myElapsed = 0f;
			myComplete = false;
		}

		/// <summary>Moves the tween to a time counted from its (re)start, delay included.</summary>
		internal void Goto(float elapsed, bool fireUpdate = true)
		{
			var id = ++myGotoCount;
			myElapsed = elapsed;
			if (elapsed < myDelay || myComplete)
			{
				return;
			}
			if (!myStarted)
			{
				myStarted = true;
				Startup();
			}
			var time = elapsed - myDelay;
			var done = myLoops >= 0 && time >= myDuration * myLoops;
			var loop = done || myDuration <= 0f ? Math.Max(myLoops - 1, 0) : (int)(time / myDuration);
			var position = done ? myDuration : (myDuration <= 0f ? 0f : time - loop * myDuration);
			myComplete = done;
			Apply(position, loop);
			if (!myActive || id != myGotoCount)
			{
				return;
			}
			if (fireUpdate)
			{
				Fire(myOnUpdate);
			}
			if (done && myActive && id == myGotoCount)
			{
				Fire(myOnComplete);
				if (myAutoKill && myParent == null)
				{
					TweenManager.Kill(this);
				}
				else
				{
					myPlaying = false;
				}
			}
		}

		internal void Fire(TweenCallback callback)
		{
			if (callback != null && !myMuted)
			{
				callback();
			}
		}
	}

	public abstract class Tweener : Tween
	{
	}

	public sealed class Sequence : Tween
	{
		internal sealed class Item
		{
			public float myStart;
			public Tween myTween;
			public TweenCallback myCallback;
			public bool myFired;
		}

		internal readonly List<Item> myItems = new List<Item>();
		internal bool myMuteInner;
		private int myLoop;

		internal override void Startup() { }

		internal override void Apply(float position, int loop)
		{
			if (loop != myLoop)
			{
				// A new loop: finish the last one, then start the children again.
				Run(myDuration);
				foreach (var item in myItems)
				{
					item.myFired = false;
					item.myTween?.Rewind();
				}
				myLoop = loop;
			}
			Run(position);
		}

		private void Run(float position)
		{
			foreach (var item in myItems.ToArray())
			{
				if (!myActive)
				{
					return;
				}
				if (item.myStart > position)
				{
					continue;
				}
				if (item.myCallback != null && !item.myFired)
				{
					item.myFired = true;
					if (!myMuted && !myMuteInner)
					{
						item.myCallback();
					}
				}
				else if (item.myTween != null && !item.myTween.myComplete)
				{
					item.myTween.myMuted = myMuted || myMuteInner;
					item.myTween.Goto(position - item.myStart);
				}
			}
		}

		internal override void Rewind()
		{
			base.Rewind();
			myLoop = 0;
			foreach (var item in myItems)
			{
				item.myFired = false;
				item.myTween?.Rewind();
			}
		}

		internal void Add(Item item)
		{
			myItems.Add(item);
			if (item.myTween != null)
			{
				TweenManager.Remove(item.myTween);
				item.myTween.myParent = this;
				myDuration = Math.Max(myDuration, item.myStart + item.myTween.FullDuration);
			}
		}
	}
}

namespace DG.Tweening.Core
{
	public delegate T DOGetter<out T>();

	public delegate void DOSetter<in T>(T pNewValue);

	/// <summary>A tween of one value from its start (read when the delay is over, or set by From) to its end.</summary>
	public sealed class TweenerCore<T> : Tweener
	{
		internal readonly DOGetter<T> myGetter;
		internal readonly DOSetter<T> mySetter;
		internal readonly Func<T, T, float, T> myLerp;
		internal T myStartValue;
		internal T myEndValue;
		internal bool myHasFrom;

		internal TweenerCore(DOGetter<T> getter, DOSetter<T> setter, T endValue, float duration, Func<T, T, float, T> lerp)
		{
			myGetter = getter;
			mySetter = setter;
			myEndValue = endValue;
			myDuration = duration;
			myLerp = lerp;
		}

		internal override void Startup()
		{
			if (!myHasFrom && myGetter != null)
			{
				myStartValue = myGetter();
			}
		}

		internal override void Apply(float position, int loop)
		{
			if (mySetter != null)
			{
				mySetter(myLerp(myStartValue, myEndValue, myDuration <= 0f ? 1f : EaseManager.Evaluate(myEase, position / myDuration)));
			}
		}
	}

	internal static class EaseManager
	{
		public static float Evaluate(Ease ease, float t)
		{
			switch (ease)
			{
				case Ease.Linear:
					return t;
				default:
					return 1f - (1f - t) * (1f - t);
			}
		}
	}
}
