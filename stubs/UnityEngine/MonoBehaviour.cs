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

		public bool useGUILayout { get; set; } = true;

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

		public Coroutine StartCoroutine(string methodName, object value = null)
		{
			var method = EngineLoop.FindMessage(GetType(), methodName);
			var routine = (IEnumerator)method.Invoke(this, method.GetParameters().Length == 0 ? null : new[] { value });
			return StartCoroutine(routine);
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

		public void Invoke(string methodName, float time)
		{
			StartCoroutine(InvokeLater(methodName, time, -1f));
		}

		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			StartCoroutine(InvokeLater(methodName, time, repeatRate));
		}

		public void CancelInvoke()
		{
			EngineLoop.StopInvokes(this, null);
		}

		public void CancelInvoke(string methodName)
		{
			EngineLoop.StopInvokes(this, methodName);
		}

		public bool IsInvoking(string methodName) => EngineLoop.IsInvoking(this, methodName);

		private IEnumerator InvokeLater(string methodName, float time, float repeatRate)
		{
			yield return new InvokeMarker(methodName);
			if (time > 0f)
			{
				yield return new WaitForSeconds(time);
			}
			while (true)
			{
				EngineLoop.Invoke(this, methodName);
				if (repeatRate < 0f)
				{
					yield break;
				}
				yield return new WaitForSeconds(repeatRate);
			}
		}

		public static void print(object message) => Debug.Log(message);

		internal sealed class InvokeMarker
		{
			public readonly string MethodName;
			public InvokeMarker(string methodName) => MethodName = methodName;
		}
	}
}
