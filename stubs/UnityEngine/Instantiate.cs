// Stand-in for UnityEngine.Object.Instantiate: a deep copy of a hierarchy made as Unity makes it,
// by copying the serialized fields (public or [SerializeField], of serializable types) of every
// component; a reference to an object or component inside the copied hierarchy points at its copy,
// other references stay. Fields that Unity does not serialize keep their initial values.
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public partial class Object
	{
		private const int MaxSerializationDepth = 10;
		private static readonly ConcurrentDictionary<Type, FieldInfo[]> ourSerializedFields = new ConcurrentDictionary<Type, FieldInfo[]>();

		public static Object Instantiate(Object original) => CloneRoot(original, null, false, null);

		public static Object Instantiate(Object original, Transform parent) => CloneRoot(original, parent, false, null);

		public static Object Instantiate(Object original, Transform parent, bool instantiateInWorldSpace) => CloneRoot(original, parent, instantiateInWorldSpace, null);

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => CloneRoot(original, null, true, (position, rotation));

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation, Transform parent) => CloneRoot(original, parent, true, (position, rotation));

		public static T Instantiate<T>(T original) where T : Object => (T)CloneRoot(original, null, false, null);

		public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)CloneRoot(original, parent, false, null);

		public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object => (T)CloneRoot(original, parent, worldPositionStays, null);

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => (T)CloneRoot(original, null, true, (position, rotation));

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object => (T)CloneRoot(original, parent, true, (position, rotation));

		private static Object CloneRoot(Object original, Transform parent, bool worldSpace, (Vector3, Quaternion)? pose)
		{
			if (IsNull(original))
			{
				throw new ArgumentException("The Object you want to instantiate is null.");
			}
			var sourceObject = original as GameObject ?? (original as Component)?.gameObject;
			if (sourceObject == null)
			{
				// An asset such as a material or a sprite: a copy of its serialized fields.
				var copy = (Object)Activator.CreateInstance(original.GetType(), true);
				CopySerializedFields(original, copy, new Dictionary<Object, Object>());
				copy.name = original.name + "(Clone)";
				return copy;
			}
			var map = new Dictionary<Object, Object>();
			var clone = CloneStructure(sourceObject, map);
			foreach (var pair in map)
			{
				CopySerializedFields(pair.Key, pair.Value, map);
			}
			var source = sourceObject.transform;
			var t = clone.transform;
			if (parent != null)
			{
				if (worldSpace && pose == null)
				{
					// Keep the original's world pose under the new parent.
					t.localPosition = source.position;
					t.localRotation = source.rotation;
					t.localScale = source.lossyScale;
					t.SetParentInternal(null);
					t.SetParent(parent, true);
				}
				else
				{
					t.SetParentInternal(parent);
				}
			}
			if (pose != null)
			{
				t.position = pose.Value.Item1;
				t.rotation = pose.Value.Item2;
			}
			clone.name = sourceObject.name + "(Clone)";
			clone.SetActiveSilently(sourceObject.activeSelf);
			if (clone.activeInHierarchy)
			{
				t.PropagateActive(true);
			}
			return original is GameObject ? clone : map[original];
		}

		/// <summary>Creates the objects and components of the copy, every one inactive, with the same order.</summary>
		private static GameObject CloneStructure(GameObject source, Dictionary<Object, Object> map)
		{
			var copy = new GameObject(source.name, true) { tag = source.tag, layer = source.layer };
			map[source] = copy;
			var claimed = new HashSet<Component>();
			foreach (var component in source.myComponents)
			{
				if (component.myDestroyed)
				{
					continue;
				}
				var copied = copy.AddOrClaim(component.GetType(), claimed);
				if (component is Behaviour behaviour)
				{
					((Behaviour)copied).myEnabled = behaviour.myEnabled;
				}
				map[component] = copied;
			}
			foreach (var child in source.transform.myChildren)
			{
				var childCopy = CloneStructure(child.gameObject, map);
				childCopy.transform.SetParentInternal(copy.transform);
				childCopy.SetActiveSilently(child.gameObject.activeSelf);
			}
			return copy;
		}

		internal static void CopySerializedFields(object source, object target, Dictionary<Object, Object> map)
		{
			foreach (var field in SerializedFields(source.GetType()))
			{
				field.SetValue(target, CopyValue(field.GetValue(source), field.FieldType, map, 0));
			}
		}

		private static object CopyValue(object value, Type type, Dictionary<Object, Object> map, int depth)
		{
			switch (value)
			{
				case null:
					return null;
				case Object obj:
					return map.TryGetValue(obj, out var mapped) ? mapped : obj;
				case string _:
					return value;
			}
			var valueType = value.GetType();
			if (valueType.IsPrimitive || valueType.IsEnum || depth >= MaxSerializationDepth)
			{
				return value;
			}
			if (valueType.IsArray)
			{
				var array = (Array)value;
				var elementType = valueType.GetElementType();
				var copy = Array.CreateInstance(elementType, array.Length);
				for (var i = 0; i < array.Length; i++)
				{
					copy.SetValue(CopyValue(array.GetValue(i), elementType, map, depth + 1), i);
				}
				return copy;
			}
			if (valueType.IsGenericType && valueType.GetGenericTypeDefinition() == typeof(List<>))
			{
				var elementType = valueType.GetGenericArguments()[0];
				var copy = (IList)Activator.CreateInstance(valueType);
				foreach (var item in (IList)value)
				{
					copy.Add(CopyValue(item, elementType, map, depth + 1));
				}
				return copy;
			}
			if (valueType.Assembly == typeof(Object).Assembly && valueType.IsValueType)
			{
				// The engine's own value types (vectors, colours...) hold plain values.
				return value;
			}
			var clone = valueType.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
				? Activator.CreateInstance(valueType, true)
				: RuntimeHelpers.GetUninitializedObject(valueType);
			foreach (var field in SerializedFields(valueType))
			{
				field.SetValue(clone, CopyValue(field.GetValue(value), field.FieldType, map, depth + 1));
			}
			return clone;
		}

		/// <summary>The fields that Unity serializes, from the base class down; the engine's own bookkeeping is left out.</summary>
		internal static FieldInfo[] SerializedFields(Type type)
		{
			return ourSerializedFields.GetOrAdd(type, t =>
			{
				var fields = new List<FieldInfo>();
				for (var current = t; current != null && current != typeof(Object) && current != typeof(object); current = current.BaseType)
				{
					fields.InsertRange(0, current.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.Where(f => !f.IsInitOnly && !f.IsLiteral && !f.IsDefined(typeof(NonSerializedAttribute))
							&& (f.IsPublic || f.IsDefined(typeof(SerializeField))) && IsSerializableType(f.FieldType)));
				}
				return fields.ToArray();
			});
		}

		private static bool IsSerializableType(Type type)
		{
			if (type.IsPrimitive || type.IsEnum || type == typeof(string) || typeof(Object).IsAssignableFrom(type))
			{
				return true;
			}
			if (type.IsArray || (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)))
			{
				// A list or a one-dimensional array of serializable elements that are not lists themselves.
				var element = type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0];
				return (!type.IsArray || type.GetArrayRank() == 1) && !element.IsArray
					&& !(element.IsGenericType && element.GetGenericTypeDefinition() == typeof(List<>)) && IsSerializableType(element);
			}
			if (type.IsGenericType)
			{
				return false;
			}
			return type.IsSerializable && !type.IsAbstract && !typeof(Delegate).IsAssignableFrom(type) && type.Assembly != typeof(object).Assembly;
		}
	}

	public partial class GameObject
	{
		internal bool myIsAsset;

		/// <summary>Sets activeSelf without sending any message (used while a copy or a view is built).</summary>
		internal void SetActiveSilently(bool value)
		{
			myActiveSelf = value;
		}

		/// <summary>Adds a component of the type, or takes one of that type already there (the transform, or one
		/// added because another requires it) that is not claimed yet.</summary>
		internal Component AddOrClaim(Type type, HashSet<Component> claimed)
		{
			var component = myComponents.FirstOrDefault(c => c.GetType() == type && !claimed.Contains(c)) ?? AddComponentInternal(type);
			claimed.Add(component);
			return component;
		}

		/// <summary>Turns a built hierarchy into an asset (a prefab): out of the scene, never active, its behaviours idle.</summary>
		internal void MakeAsset()
		{
			myIsAsset = true;
			MarkOutOfScene(this);
		}

		private static void MarkOutOfScene(GameObject go)
		{
			ourAll.Remove(go);
			foreach (var component in go.myComponents)
			{
				if (component is MonoBehaviour mb)
				{
					EngineLoop.Unregister(mb);
				}
			}
			foreach (var child in go.transform.myChildren)
			{
				MarkOutOfScene(child.gameObject);
			}
		}
	}
}
