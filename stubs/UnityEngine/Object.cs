// Stand-in for UnityEngine.Object: identity, names, destruction (deferred to the end of the frame;
// a destroyed object then compares equal to null, as in Unity) and the Find helpers.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public partial class Object
	{
		private static int ourNextId = 1;
		private readonly int myInstanceId = ourNextId++;
		private string myName = string.Empty;
		internal bool myDestroyed;

		public virtual string name
		{
			get => myName;
			set => myName = value ?? string.Empty;
		}

		public override string ToString() => name + " (" + GetType().Name + ")";

		public override bool Equals(object other) => ReferenceEquals(this, other) || (other == null && myDestroyed);

		public override int GetHashCode() => myInstanceId;

		public static implicit operator bool(Object obj) => !IsNull(obj);

		public static bool operator ==(Object a, Object b)
		{
			var aNull = IsNull(a);
			var bNull = IsNull(b);
			if (aNull || bNull)
			{
				return aNull && bNull;
			}
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) => !(a == b);

		private static bool IsNull(Object obj) => ReferenceEquals(obj, null) || obj.myDestroyed;

		/// <summary>Destroyed at the end of the current frame step.</summary>
		public static void Destroy(Object obj, float t = 0f)
		{
			if (IsNull(obj))
			{
				return;
			}
			if (t > 0f)
			{
				EngineLoop.DestroyLater(obj, Time.time + t);
				return;
			}
			EngineLoop.DestroyAtEndOfFrame(obj);
		}

		public static void DestroyImmediate(Object obj, bool allowDestroyingAssets = false)
		{
			// allowDestroyingAssets is ignored here; Unity refuses to destroy an asset unless it
			// is true.
			if (!IsNull(obj))
			{
				obj.DestroyNow();
			}
		}

		internal virtual void DestroyNow()
		{
			myDestroyed = true;
		}

		public static void DontDestroyOnLoad(Object target)
		{
			var go = target as GameObject ?? (target as Component)?.gameObject;
			if (go != null)
			{
				go.transform.root.gameObject.myDontDestroyOnLoad = true;
			}
		}

		public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));

		public static Object FindObjectOfType(Type type) => FindObjectsOfType(type).FirstOrDefault();

		public static T[] FindObjectsOfType<T>() where T : Object => FindObjectsOfType(typeof(T)).Cast<T>().ToArray();

		public static Object[] FindObjectsOfType(Type type)
		{
			var result = new List<Object>();
			foreach (var go in GameObject.ourAll.ToArray())
			{
				if (go.myDestroyed || !go.activeInHierarchy)
				{
					continue;
				}
				// When the type is Object itself, this returns only the game objects; Unity's
				// FindObjectsOfType(typeof(Object)) also returns their components and loaded
				// assets.
				if (type.IsAssignableFrom(typeof(GameObject)))
				{
					result.Add(go);
					continue;
				}
				foreach (var c in go.myComponents)
				{
					if (type.IsInstanceOfType(c) && !c.myDestroyed && (!(c is Behaviour b) || b.enabled))
					{
						result.Add(c);
					}
				}
			}
			return result.ToArray();
		}
	}
}
