// Stand-in for DOTween Pro's DOTweenAnimation component: an animation set up in the inspector
// (a view). What it animates only draws, so its tween changes nothing, but it keeps the timing
// (delay, duration, loops) and fires onComplete; its tween's target is its GameObject, so
// DOTween.Complete/Restart of that object reach it.
using DG.Tweening.Core;
using UnityEngine;
using UnityEngine.Events;

namespace DG.Tweening
{
	public class DOTweenAnimation : MonoBehaviour
	{
		public float delay;
		public float duration = 1f;
		public int loops = 1;
		public bool autoPlay = true;
		public bool autoKill = true;
		public GameObject targetGO;
		public UnityEvent onComplete = new UnityEvent();

		private Tween myTween;

		private void Start()
		{
			if (myTween == null)
			{
				CreateTween();
				myTween.myPlaying = autoPlay;
			}
		}

		public void DORestart()
		{
			if (myTween == null || !myTween.myActive)
			{
				CreateTween();
				return;
			}
			myTween.Restart();
		}

		private void CreateTween()
		{
			myTween = TweenManager.Add(new TweenerCore<float>(null, null, 0f, duration, (a, b, t) => t));
			myTween.myTarget = gameObject;
			myTween.myDelay = delay;
			myTween.myLoops = loops;
			myTween.myAutoKill = autoKill;
			myTween.myOnComplete = () => onComplete.Invoke();
		}
	}
}
