// Stand-in for DOTween's shortcut extensions that the code calls (Transform.DOScale, UI
// Text.DOText) and the From setting: tweens of the target's own value, with the target set so
// DOTween.Complete/Restart find them.
using System;
using DG.Tweening.Core;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
	public static class ShortcutExtensions
	{
		public static TweenerCore<Vector3> DOScale(this Transform target, float endValue, float duration)
		{
			var t = new TweenerCore<Vector3>(() => target.localScale, x => target.localScale = x, new Vector3(endValue, endValue, endValue), duration,
				(a, b, f) => a + (b - a) * f);
			t.myTarget = target;
			return TweenManager.Add(t);
		}

		/// <summary>Types the text in: the first characters of endValue, more of them as the tween runs.</summary>
		public static TweenerCore<string> DOText(this Text target, string endValue, float duration)
		{
			var t = new TweenerCore<string>(() => target.text, x => target.text = x, endValue, duration,
				(a, b, f) => b.Substring(0, Math.Min(b.Length, (int)Math.Round(b.Length * f))));
			t.myTarget = target;
			return TweenManager.Add(t);
		}
	}

	public static class TweenSettingsVectorExtensions
	{
		/// <summary>Runs the tween from the given value (on every axis) to its end; the target takes the value at once.</summary>
		public static TweenerCore<Vector3> From(this TweenerCore<Vector3> t, float fromValue)
		{
			t.myStartValue = new Vector3(fromValue, fromValue, fromValue);
			t.myHasFrom = true;
			t.mySetter(t.myStartValue);
			return t;
		}
	}
}
