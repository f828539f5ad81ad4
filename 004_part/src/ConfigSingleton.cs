/*
 * Loads one ScriptableObject config per type from Resources the first time Instance is read, and
 * caches it in a static field. If the asset is missing, it falls back to a new empty instance, so
 * the getter still returns an object.
 */
using UnityEngine;

/// <summary>
/// 配置资源的单例：第一次取Instance时从Resources加载TPath给出的资源（路径去掉扩展名）。
/// 资源不存在时用空的配置。
/// </summary>
public class ConfigSingleton<T, TPath> : ScriptableObject
    where T : ConfigSingleton<T, TPath>
    where TPath : struct, IPathProvider
{
    private static T ourInstance;

    public static T Instance
    {
        get
        {
            if (ourInstance == null)
            {
                var path = new TPath().GetPath();
                // ChangeExtension with null strips the extension; e.g. Config/Game.asset becomes
                // Config/Game, the form Resources.Load takes.
                ourInstance = Resources.Load<T>(System.IO.Path.ChangeExtension(path, null));
                if (ourInstance == null)
                {
                    Debug.LogWarning("Config asset not exist:" + path);
                    ourInstance = CreateInstance<T>();
                }
            }
            return ourInstance;
        }
    }
}
