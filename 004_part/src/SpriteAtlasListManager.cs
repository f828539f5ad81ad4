/*
 * Config asset listing the atlas names that ResourceManager reads sprites from; the path provider
 * gives its asset path to ConfigSingleton.
 */
using System.Collections.Generic;

using UnityEngine;

public struct SpriteAtlasListPath : IPathProvider
{
    public string GetPath()
    {
        return "Config/ScriptableConfig/SpriteAtlasList.asset";
    }
}

public class SpriteAtlasListConfig : ConfigSingleton<SpriteAtlasListConfig, SpriteAtlasListPath>
{
    public List<string> SpriteAtlasList = new List<string>();
}
