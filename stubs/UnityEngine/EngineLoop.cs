// The engine's frame loop, which Unity runs itself: the host and the tests call Step once a frame.
// Order within a step, as in Unity: pending scene load, Start of new behaviours, Update, coroutines,
// LateUpdate, end-of-frame coroutines, then destruction of what was destroyed during the frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class EngineLoop
	{
		private static readonly List<MonoBehaviour> ourBehaviours = new List<MonoBehaviour>();
		private static readonly List<Coroutine> ourCoroutines = new List<Coroutine>();
		private static readonly List<Object> ourDestroyQueue = new List<Object>();
		private static readonly List<KeyValuePair<float, Object>> ourDelayedDestroys = new List<KeyValuePair<float, Object>>();
		private static readonly Dictionary<(Type, string), MethodInfo> ourMessages = new Dictionary<(Type, string), MethodInfo>();
		private static string ourPendingScene;

		/// <summary>Builds a scene's root objects when SceneManager.LoadScene takes effect (set by the host).</summary>
		public static Action<string> SceneBuilder;

		/// <summary>Name of the scene loaded last.</summary>
		public static string ActiveScene { get; private set; } = string.Empty;

		/// <summary>Runs one frame of deltaTime seconds (scaled by Time.timeScale).</summary>
		public static void Step(float deltaTime = 1f / 60f)
		{
			if (ourPendingScene != null)
			{
				var scene = ourPendingScene;
				ourPendingScene = null;
				LoadSceneNow(scene);
			}
			Time.Advance(deltaTime);
			foreach (var mb in ourBehaviours.ToArray())
			{
				if (!mb.myStarted && mb.isActiveAndEnabled && mb.myAwoken)
				{
					mb.myStarted = true;
					var result = Invoke(mb, "Start", null, out var value);
					if (result && value is IEnumerator routine && mb.isActiveAndEnabled)
					{
						StartCoroutine(mb, routine);
					}
				}
			}
			Broadcast("Update");
			RunCoroutines(false);
			Broadcast("LateUpdate");
			RunCoroutines(true);
			foreach (var pair in ourDelayedDestroys.ToArray())
			{
				if (pair.Key <= Time.time)
				{
					ourDelayedDestroys.Remove(pair);
					DestroyAtEndOfFrame(pair.Value);
				}
			}
			FlushDestroyed();
			Input.EndFrame();
		}

		/// <summary>Sends OnApplicationQuit to every behaviour, as Unity does when the player quits.</summary>
		public static void Quit()
		{
			Broadcast("OnApplicationQuit", false);
		}

		/// <summary>Destroys every object, for a fresh start between tests.</summary>
		public static void Reset()
		{
			foreach (var go in GameObject.ourAll.ToArray())
			{
				if (go.transform.parent == null)
				{
					go.DestroyNow();
				}
			}
			ourCoroutines.Clear();
			ourDestroyQueue.Clear();
			ourDelayedDestroys.Clear();
			ourPendingScene = null;
			Resources.ClearLoaded();
		}

		/// <summary>Records a scene load; it takes effect at the start of the next step.</summary>
		public static void LoadScene(string sceneName)
		{
			ourPendingScene = sceneName;
		}

		private static void LoadSceneNow(string sceneName)
		{
			foreach (var go in GameObject.ourAll.ToArray())
			{
				if (go.transform.parent == null && !go.myDontDestroyOnLoad)
				{
					go.DestroyNow();
				}
			}
			ActiveScene = sceneName;
			SceneBuilder?.Invoke(sceneName);
		}

		internal static void Register(MonoBehaviour mb) => ourBehaviours.Add(mb);

		internal static void Unregister(MonoBehaviour mb) => ourBehaviours.Remove(mb);

		internal static void DestroyAtEndOfFrame(Object obj)
		{
			if (!ourDestroyQueue.Contains(obj))
			{
				ourDestroyQueue.Add(obj);
			}
		}

		internal static void DestroyLater(Object obj, float time) => ourDelayedDestroys.Add(new KeyValuePair<float, Object>(time, obj));

		private static void FlushDestroyed()
		{
			while (ourDestroyQueue.Count > 0)
			{
				var items = ourDestroyQueue.ToArray();
				ourDestroyQueue.Clear();
				foreach (var obj in items)
				{
					obj.DestroyNow();
				}
			}
		}

		private static void Broadcast(string message, bool activeOnly = true)
		{
			foreach (var mb in ourBehaviours.ToArray())
			{
				if (!mb.myDestroyed && (!activeOnly || (mb.myStarted && mb.isActiveAndEnabled)))
				{
					Invoke(mb, message);
				}
			}
		}

		internal static MethodInfo FindMessage(Type type, string name)
		{
			lock (ourMessages)
			{
				if (!ourMessages.TryGetValue((type, name), out var method))
				{
					for (var t = type; t != null && method == null; t = t.BaseType)
					{
						method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
							.FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethodDefinition);
					}
					ourMessages[(type, name)] = method;
				}
				return method;
			}
		}

		internal static bool Invoke(MonoBehaviour mb, string message, object arg = null) => Invoke(mb, message, arg, out _);

		/// <summary>Calls a message method if the behaviour has one; an exception is logged, as Unity does.</summary>
		internal static bool Invoke(MonoBehaviour mb, string message, object arg, out object result)
		{
			result = null;
			var method = FindMessage(mb.GetType(), message);
			if (method == null)
			{
				return false;
			}
			try
			{
				result = method.Invoke(mb, method.GetParameters().Length == 0 ? null : new[] { arg });
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException ?? e);
			}
			return true;
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			var coroutine = new Coroutine { myOwner = owner, myRoutine = routine };
			ourCoroutines.Add(coroutine);
			MoveNext(coroutine);
			return coroutine;
		}

		internal static void StopCoroutines(MonoBehaviour owner, IEnumerator routine)
		{
			foreach (var c in ourCoroutines.ToArray())
			{
				if (c.myOwner == (object)owner && (routine == null || c.myRoutine == routine))
				{
					c.Stop();
				}
			}
		}

		private static void RunCoroutines(bool endOfFrame)
		{
			foreach (var c in ourCoroutines.ToArray())
			{
				if (c.myDone || (c.myWait is WaitForEndOfFrame) != endOfFrame)
				{
					continue;
				}
				if (c.myOwner.myDestroyed || !c.myOwner.gameObject.activeInHierarchy)
				{
					c.Stop();
					continue;
				}
				bool ready;
				try
				{
					ready = IsReady(c);
				}
				catch (Exception e)
				{
					// as in Unity, a custom yield instruction that throws ends its coroutine with a log
					Debug.LogException(e);
					c.Stop();
					continue;
				}
				if (ready)
				{
					MoveNext(c);
				}
			}
			ourCoroutines.RemoveAll(c => c.myDone);
		}

		private static bool IsReady(Coroutine c)
		{
			switch (c.myWait)
			{
				case null:
				case WaitForEndOfFrame _:
					return true;
				case WaitForSeconds _:
					return Time.time >= c.myResumeTime;
				case Coroutine inner:
					return inner.myDone;
				case IEnumerator custom:
					return !custom.MoveNext();
				case AsyncOperation op:
					return op.isDone;
				default:
					return true;
			}
		}

		private static void MoveNext(Coroutine c)
		{
			bool hasNext;
			try
			{
				hasNext = c.myRoutine.MoveNext();
			}
			catch (Exception e)
			{
				Debug.LogException(e);
				hasNext = false;
			}
			if (!hasNext || c.myDone)
			{
				c.myDone = true;
				return;
			}
			var current = c.myRoutine.Current;
			if (current is IEnumerator nested && !(current is CustomYieldInstruction))
			{
				current = StartCoroutine(c.myOwner, nested);
			}
			c.myWait = current;
			if (current is WaitForSeconds wait)
			{
				c.myResumeTime = Time.time + wait.mySeconds;
			}
		}
	}
}
