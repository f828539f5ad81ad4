/*
 * Maps entity component types to their MyComponent subclasses by name, built once by reflection in
 * Init.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Newtonsoft.Json;
using UnityEngine;

public class MyComponentTypeManager
{
    public static MyComponentTypeManager Instance = new MyComponentTypeManager();
    public Dictionary<Type, Type> TypeDict = new Dictionary<Type, Type>();

    public void Init() {
        var preLen = "My".Length;
        var type = typeof(MyComponent);
        var types = Assembly.GetExecutingAssembly().GetTypes();
        foreach (var t in types) {
            if (t.IsSubclassOf(type)) {
                var name = t.Name;
                if (name.Length >= preLen) {
                    // The first two characters are dropped whatever they are and Component is
                    // appended, so MyHit becomes HitComponent; names with no matching component
                    // type are skipped.
                    name = name.Substring(preLen) + "Component";
                    var ecType = ComponentTypeManager.Instance.GetComponentType(name);
                    if (ecType == null) {
                        continue;
                    }
                    // Add throws on a duplicate key, so Init must run only once.
                    TypeDict.Add(ecType, t);
                }
            }
        }
    }

    public Type GetMyComponentType(Type ecType) {
        // Returns null when no subclass was mapped for the given type.
        TypeDict.TryGetValue(ecType, out var type);
        return type;
    }
}
