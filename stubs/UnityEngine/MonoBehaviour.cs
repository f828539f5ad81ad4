// Stand-in for UnityEngine.Behaviour and MonoBehaviour: the messages (Awake, OnEnable, Start,
// Update, LateUpdate, OnDisable, OnDestroy, OnApplicationQuit) found by name as Unity does, and
// coroutines owned by the behaviour.
using System;
using System.Collections;

namespace UnityEngine
{
	public class Behaviour : Component
	{
		internal bool myEnabled = true;

		public bool enabled
		{
			get => myEnabled;
			set
			{
				if (myEnabled == value)
				{
					return;
				}
				myEnabled = value;
				if (this is MonoBehaviour mb && gameObject != null && gameObject.activeInHierarchy)
				{
					mb.OnEnabledChanged(value);
				}
			}
		}

		public bool isActiveAndEnabled => !myDestroyed && myEnabled && gameObject != null && gameObject.activeInHierarchy;
	}

	public partial class MonoBehaviour : Behaviour
	{
		internal bool myAwoken;
		internal bool myStarted;
		internal bool myOnEnableCalled;

		internal void Activate()
		{
			if (!myAwoken)
			{
				myAwoken = true;
				EngineLoop.Invoke(this, "Awake");
			}
			if (enabled && !myOnEnableCalled && !myDestroyed && gameObject.activeInHierarchy)
			{
				myOnEnableCalled = true;
				EngineLoop.Invoke(this, "OnEnable");
			}
		}

		internal void Deactivate()
		{
			if (myOnEnableCalled)
			{
				myOnEnableCalled = false;
				EngineLoop.Invoke(this, "OnDisable");
			}
			// Unity stops a behaviour's coroutines when its object is deactivated.
			EngineLoop.StopCoroutines(this, null);
		}

		internal void OnEnabledChanged(bool value)
		{
			if (value)
			{
				Activate();
			}
			else if (myOnEnableCalled)
			{
				myOnEnableCalled = false;
				EngineLoop.Invoke(this, "OnDisable");
			}
		}

		internal void OnDestroyed()
		{
			EngineLoop.StopCoroutines(this, null);
			if (myAwoken)
			{
				EngineLoop.Invoke(this, "OnDestroy");
			}
			EngineLoop.Unregister(this);
		}

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (routine == null)
			{
				throw new NullReferenceException("routine is null");
			}
			if (!gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
				return null;
			}
			return EngineLoop.StartCoroutine(this, routine);
		}

		public void StopCoroutine(Coroutine routine)
		{
			if (routine != null)
			{
				routine.Stop();
			}
		}

		public void StopCoroutine(IEnumerator routine) => EngineLoop.StopCoroutines(this, routine);

		public void StopAllCoroutines() => EngineLoop.StopCoroutines(this, null);

		/// <summary>
		/// Here the call runs as a coroutine, so on an inactive object it only logs the coroutine
		/// error, and StopAllCoroutines or deactivation cancels it; in Unity, Invoke is separate
		/// from coroutines and StopAllCoroutines does not cancel it.
		/// </summary>
		public void Invoke(string methodName, float time)
		{
			StartCoroutine(InvokeLater(methodName, time));
		}

		private IEnumerator InvokeLater(string methodName, float time)
		{
			if (time > 0f)
			{
				yield return new WaitForSeconds(time);
			}
			EngineLoop.Invoke(this, methodName);
		}
	}
}
