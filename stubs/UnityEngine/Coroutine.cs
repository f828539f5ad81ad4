// Stand-in for Unity's coroutine types: Coroutine, YieldInstruction, WaitForSeconds,
// WaitForEndOfFrame, WaitUntil, WaitWhile,
// CustomYieldInstruction, AsyncOperation.
using System;
using System.Collections;

namespace UnityEngine
{
	public class YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour myOwner;
		internal IEnumerator myRoutine;
		internal object myWait;
		internal float myResumeTime;
		internal bool myDone;

		internal void Stop()
		{
			myDone = true;
			(myWait as Coroutine)?.Stop();
		}
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float mySeconds;
		public WaitForSeconds(float seconds) => mySeconds = seconds;
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }

	public abstract class CustomYieldInstruction : IEnumerator
	{
		public abstract bool keepWaiting { get; }
		public object Current => null;
		public bool MoveNext() => keepWaiting;
		public virtual void Reset() { }
	}

	public sealed class WaitUntil : CustomYieldInstruction
	{
		private readonly Func<bool> myPredicate;
		public WaitUntil(Func<bool> predicate) => myPredicate = predicate;
		public override bool keepWaiting => !myPredicate();
	}

	public sealed class WaitWhile : CustomYieldInstruction
	{
		private readonly Func<bool> myPredicate;
		public WaitWhile(Func<bool> predicate) => myPredicate = predicate;
		public override bool keepWaiting => myPredicate();
	}

	public class AsyncOperation : YieldInstruction
	{
		/// <summary>
		/// Only isDone exists here. Unity's operation also has progress, priority,
		/// allowSceneActivation and a completed event.
		/// </summary>
		public bool isDone { get; internal set; }
	}
}
