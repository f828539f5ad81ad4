// Stand-in for UnityEngine.GameObject, Component and Transform's hierarchy: components, activation
// (driving Awake/OnEnable/OnDisable of the behaviours below), look-ups and destruction.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public partial class GameObject : Object
	{
		internal static readonly List<GameObject> ourAll = new List<GameObject>();
		internal readonly List<Component> myComponents = new List<Component>();
		internal bool myDontDestroyOnLoad;
		private bool myActiveSelf = true;

		public GameObject() : this("New Game Object") { }

		public GameObject(string name, params Type[] components)
		{
			this.name = name;
			ourAll.Add(this);
			AddComponentInternal(typeof(Transform));
			foreach (var type in components)
			{
				AddComponent(type);
			}
		}

		/// <summary>Creates the object without running any component message yet (used by copies and views).</summary>
		internal GameObject(string name, bool inactive) : this(name)
		{
			myActiveSelf = !inactive;
		}

		public Transform transform => (Transform)myComponents[0];
		public GameObject gameObject => this;
		/// <summary>
		/// Any string is accepted here; Unity throws a UnityException when the tag is not defined
		/// in the project's tag list.
		/// </summary>
		public string tag { get; set; } = "Untagged";
		/// <summary>
		/// Any int is accepted here; Unity only allows layers 0 to 31 and logs an error for other
		/// values.
		/// </summary>
		public int layer { get; set; }
		public bool activeSelf => myActiveSelf;

		public bool activeInHierarchy
		{
			get
			{
				if (myDestroyed || !myActiveSelf || myIsAsset)
				{
					return false;
				}
				var parent = transform.parent;
				return parent == null || parent.gameObject.activeInHierarchy;
			}
		}

		public void SetActive(bool value)
		{
			if (myActiveSelf == value || myDestroyed)
			{
				return;
			}
			var wasActive = activeInHierarchy;
			myActiveSelf = value;
			var isActive = activeInHierarchy;
			if (wasActive != isActive)
			{
				transform.PropagateActive(isActive);
			}
		}

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

		public Component AddComponent(Type componentType)
		{
			if (componentType == typeof(Transform) || (componentType.IsSubclassOf(typeof(Transform)) && transform.GetType() == componentType))
			{
				return transform;
			}
			var component = AddComponentInternal(componentType);
			if (activeInHierarchy && component is MonoBehaviour behaviour)
			{
				behaviour.Activate();
			}
			return component;
		}

		internal Component AddComponentInternal(Type componentType)
		{
			if (typeof(Transform).IsAssignableFrom(componentType) && myComponents.Count > 0 && componentType.IsInstanceOfType(myComponents[0]))
			{
				return myComponents[0];
			}
			// The components that the type requires come first, as Unity adds them.
			foreach (RequireComponent require in componentType.GetCustomAttributes(typeof(RequireComponent), true))
			{
				foreach (var required in require.myTypes)
				{
					if (required != null && !required.IsAbstract && GetComponent(required) == null)
					{
						AddComponent(required);
					}
				}
			}
			if (componentType.IsSubclassOf(typeof(Transform)) && myComponents.Count > 0 && myComponents[0].GetType() == typeof(Transform))
			{
				// A RectTransform replaces the plain Transform, keeping its place in the hierarchy.
				var old = (Transform)myComponents[0];
				var replacement = (Transform)Activator.CreateInstance(componentType, true);
				replacement.myGameObject = this;
				replacement.TakeHierarchyFrom(old);
				myComponents[0] = replacement;
				return replacement;
			}
			var component = (Component)Activator.CreateInstance(componentType, true);
			component.myGameObject = this;
			myComponents.Add(component);
			if (component is MonoBehaviour mb)
			{
				EngineLoop.Register(mb);
			}
			return component;
		}

		public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));

		public Component GetComponent(Type type) => myComponents.FirstOrDefault(c => !c.myDestroyed && type.IsInstanceOfType(c));

		public T[] GetComponents<T>() => GetComponents(typeof(T)).Cast<T>().ToArray();

		public Component[] GetComponents(Type type) => myComponents.Where(c => !c.myDestroyed && type.IsInstanceOfType(c)).ToArray();

		public void GetComponents<T>(List<T> results)
		{
			results.Clear();
			results.AddRange(GetComponents<T>());
		}

		public T GetComponentInChildren<T>(bool includeInactive = false) => (T)(object)GetComponentInChildren(typeof(T), includeInactive);

		public Component GetComponentInChildren(Type type, bool includeInactive = false)
		{
			return GetComponentsInChildren(type, includeInactive).FirstOrDefault();
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive = false) => GetComponentsInChildren(typeof(T), includeInactive).Cast<T>().ToArray();

		public void GetComponentsInChildren<T>(bool includeInactive, List<T> results)
		{
			results.Clear();
			results.AddRange(GetComponentsInChildren<T>(includeInactive));
		}

		public void GetComponentsInChildren<T>(List<T> results) => GetComponentsInChildren(false, results);

		public Component[] GetComponentsInChildren(Type type, bool includeInactive = false)
		{
			var result = new List<Component>();
			CollectInChildren(type, includeInactive, result);
			return result.ToArray();
		}

		private void CollectInChildren(Type type, bool includeInactive, List<Component> result)
		{
			if (!includeInactive && !activeInHierarchy)
			{
				return;
			}
			result.AddRange(GetComponents(type));
			foreach (var child in transform.myChildren)
			{
				child.gameObject.CollectInChildren(type, includeInactive, result);
			}
		}

		public T GetComponentInParent<T>(bool includeInactive = false) => (T)(object)GetComponentInParent(typeof(T), includeInactive);

		public Component GetComponentInParent(Type type, bool includeInactive = false)
		{
			for (var t = transform; t != null; t = t.parent)
			{
				var component = includeInactive || t.gameObject.activeInHierarchy ? t.gameObject.GetComponent(type) : null;
				if (component != null)
				{
					return component;
				}
			}
			return null;
		}

		public void SendMessage(string methodName, object value = null)
		{
			var found = false;
			foreach (var component in myComponents.ToArray())
			{
				if (component is MonoBehaviour mb && !mb.myDestroyed)
				{
					found |= EngineLoop.Invoke(mb, methodName, value);
				}
			}
			if (!found)
			{
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
			}
		}

		internal override void DestroyNow()
		{
			if (myDestroyed)
			{
				return;
			}
			foreach (var child in transform.myChildren.ToArray())
			{
				child.gameObject.DestroyNow();
			}
			if (activeInHierarchy)
			{
				foreach (var component in myComponents.ToArray())
				{
					(component as MonoBehaviour)?.Deactivate();
				}
			}
			foreach (var component in myComponents.ToArray())
			{
				component.DestroyComponent();
			}
			transform.SetParentInternal(null);
			ourAll.Remove(this);
			base.DestroyNow();
		}
	}

	public partial class Component : Object
	{
		internal GameObject myGameObject;

		public GameObject gameObject => myGameObject;
		public Transform transform => myGameObject?.transform;

		public override string name
		{
			get => myGameObject != null ? myGameObject.name : base.name;
			set
			{
				if (myGameObject != null)
				{
					myGameObject.name = value;
				}
			}
		}

		public string tag
		{
			get => gameObject.tag;
			set => gameObject.tag = value;
		}

		public T GetComponent<T>() => gameObject.GetComponent<T>();
		public Component GetComponent(Type type) => gameObject.GetComponent(type);
		public T[] GetComponents<T>() => gameObject.GetComponents<T>();
		public Component[] GetComponents(Type type) => gameObject.GetComponents(type);
		public void GetComponents<T>(List<T> results) => gameObject.GetComponents(results);
		public T GetComponentInChildren<T>(bool includeInactive = false) => gameObject.GetComponentInChildren<T>(includeInactive);
		public Component GetComponentInChildren(Type type, bool includeInactive = false) => gameObject.GetComponentInChildren(type, includeInactive);
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) => gameObject.GetComponentsInChildren<T>(includeInactive);
		public Component[] GetComponentsInChildren(Type type, bool includeInactive = false) => gameObject.GetComponentsInChildren(type, includeInactive);
		public void GetComponentsInChildren<T>(bool includeInactive, List<T> results) => gameObject.GetComponentsInChildren(includeInactive, results);
		public void GetComponentsInChildren<T>(List<T> results) => gameObject.GetComponentsInChildren(results);
		public T GetComponentInParent<T>(bool includeInactive = false) => gameObject.GetComponentInParent<T>(includeInactive);
		public Component GetComponentInParent(Type type, bool includeInactive = false) => gameObject.GetComponentInParent(type, includeInactive);

		internal override void DestroyNow()
		{
			if (myDestroyed)
			{
				return;
			}
			// Here, destroying a Transform destroys its whole game object; Unity refuses and logs
			// that destroying the transform component is not permitted and that the game object
			// should be destroyed instead.
			if (this is Transform)
			{
				gameObject.DestroyNow();
				return;
			}
			if (this is MonoBehaviour mb && gameObject.activeInHierarchy)
			{
				mb.Deactivate();
			}
			DestroyComponent();
		}

		internal virtual void DestroyComponent()
		{
			if (myDestroyed)
			{
				return;
			}
			myDestroyed = true;
			if (this is MonoBehaviour mb)
			{
				mb.OnDestroyed();
			}
			if (!(this is Transform))
			{
				gameObject.myComponents.Remove(this);
			}
		}
	}

	public partial class Transform : Component, IEnumerable
	{
		internal readonly List<Transform> myChildren = new List<Transform>();
		private Transform myParent;

		public Transform parent
		{
			get => myParent;
			set => SetParent(value);
		}

		public Transform root
		{
			get
			{
				var t = this;
				while (t.myParent != null)
				{
					t = t.myParent;
				}
				return t;
			}
		}

		public int childCount => myChildren.Count;

		public Transform GetChild(int index) => myChildren[index];

		public IEnumerator GetEnumerator() => myChildren.ToList().GetEnumerator();

		public void SetParent(Transform p) => SetParent(p, true);

		public void SetParent(Transform p, bool worldPositionStays)
		{
			if (p == myParent)
			{
				return;
			}
			var wasActive = gameObject.activeInHierarchy;
			var oldParent = myParent;
			OnBeforeParentChange(p, worldPositionStays);
			SetParentInternal(p);
			oldParent?.SendToActive("OnTransformChildrenChanged");
			p?.SendToActive("OnTransformChildrenChanged");
			var isActive = gameObject.activeInHierarchy;
			if (wasActive != isActive)
			{
				PropagateActive(isActive);
			}
		}

		internal void SetParentInternal(Transform p)
		{
			myParent?.myChildren.Remove(this);
			myParent = p;
			p?.myChildren.Add(this);
		}

		/// <summary>Hook for the position maths to keep the world pose when re-parented.</summary>
		partial void OnBeforeParentChange(Transform p, bool worldPositionStays);

		internal void TakeHierarchyFrom(Transform old)
		{
			CopyPoseFrom(old);
			myParent = old.myParent;
			if (myParent != null)
			{
				myParent.myChildren[myParent.myChildren.IndexOf(old)] = this;
			}
			foreach (var child in old.myChildren)
			{
				child.myParent = this;
				myChildren.Add(child);
			}
			old.myChildren.Clear();
			old.myParent = null;
		}

		/// <summary>Finds a child by name or by a path of names below this transform.</summary>
		public Transform Find(string n)
		{
			var t = this;
			foreach (var part in n.Split('/'))
			{
				t = t.myChildren.FirstOrDefault(c => c.name == part);
				if (t == null)
				{
					return null;
				}
			}
			return t;
		}

		/// <summary>
		/// A root transform always reports 0 here; Unity gives its index among the root objects of
		/// its scene.
		/// </summary>
		public int GetSiblingIndex() => myParent == null ? 0 : myParent.myChildren.IndexOf(this);

		public void SetSiblingIndex(int index)
		{
			// Root transforms are left where they are here; Unity reorders them among the root
			// objects of their scene.
			if (myParent == null)
			{
				return;
			}
			var siblings = myParent.myChildren;
			siblings.Remove(this);
			siblings.Insert(Math.Max(0, Math.Min(index, siblings.Count)), this);
		}

		public void SetAsFirstSibling() => SetSiblingIndex(0);

		public void SetAsLastSibling() => SetSiblingIndex(int.MaxValue);

		/// <summary>Runs OnEnable/Awake or OnDisable on every object below whose active state follows this one.</summary>
		internal void PropagateActive(bool active)
		{
			foreach (var component in gameObject.myComponents.ToArray())
			{
				if (component is MonoBehaviour mb && !mb.myDestroyed)
				{
					if (active)
					{
						mb.Activate();
					}
					else
					{
						mb.Deactivate();
					}
				}
			}
			foreach (var child in myChildren.ToArray())
			{
				if (child.gameObject.activeSelf)
				{
					child.PropagateActive(active);
				}
			}
		}
	}
}
