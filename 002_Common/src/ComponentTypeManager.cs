/*
 * Maps the simple class name of each EcComponent subclass in the running assembly to its Type, so
 * a name read from data can be turned back into a component type. Init fills the map and must run
 * before any lookup.
 */
using Common;
using System;
using System.Collections.Generic;
using System.Reflection;

/// <summary>
/// 实体类型生成管理器
/// </summary>
public class ComponentTypeManager
{
    public static ComponentTypeManager Instance = new ComponentTypeManager();

    Dictionary<string, Type> TypeDict = new Dictionary<string, Type>();

    public void Init()
    {
        Type tComponentType = typeof(EcComponent);
        foreach (Type type in Assembly.GetExecutingAssembly().GetTypes())
        {
            // 注意这个判断有bug，有可能父类同名
            if (type.IsSubclassOf(tComponentType))
            {
                // Add throws on a repeated name, so a second Init call throws at the first type it
                // adds again.
                TypeDict.Add(type.Name, type);
            }
        }
    }
    public Type GetComponentType(string name)
    {
        Type type;
        // Unknown names give null rather than throwing.
        TypeDict.TryGetValue(name, out type);
        return type;
    }
}
