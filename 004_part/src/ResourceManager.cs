/*
 * Loads assets from Resources and keeps each in a per-type dictionary, keyed by the name the
 * caller passed rather than the full path with its folder prefix. The sync loaders fill the cache
 * on first use. The async loaders call back at once from the cache, or start a coroutine and call
 * back when it finishes. Sprite names of the form atlas/name are read from a sprite atlas when
 * that atlas is listed in SpriteAtlasListConfig, and from a single image otherwise. The unload
 * methods only drop cache entries.
 */
using Common;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.U2D;

public class ResourceManager : MonoBehaviour
{
    public static ResourceManager Instance;

    public const string IMAGE_PATH = "Bundles/Image/";
    public const string SPRITE_ATLAS_PATH = "SpriteAtlas/";

    public const string PREFAB_PATH = "Bundles/Prefabs/";
    public const string AUDIO_PATH = "Bundles/Audio/";
    public const string FONT_PROXY_PATH = "FontProxy/";
    public const string ENTITY_PATH = "Bundles/Prefabs/EC/{0}/{1}";
    public const string ENTITY_PATH_EDITOR = "Assets/Resources/Bundles/Prefabs/EC/{0}/{1}.prefab";
    public const string EQUIP_PATH = "Equip/equip_{0}";

    Dictionary<string, Texture2D> TextureDict = new Dictionary<string, Texture2D>();
    Dictionary<string, GameObject> ObjectDict = new Dictionary<string, GameObject>();
    Dictionary<string, Sprite> SpriteDict = new Dictionary<string, Sprite>();
    Dictionary<string, SpriteAtlas> AtlasDict = new Dictionary<string, SpriteAtlas>();
    Dictionary<string, GameObject> PrefabDict = new Dictionary<string, GameObject>();
    Dictionary<string, AudioClip> AudioDict = new Dictionary<string, AudioClip>();
    Dictionary<string, Font> FontDict = new Dictionary<string, Font>();
    Dictionary<int, GameObject> MapDict = new Dictionary<int, GameObject>();
    Dictionary<int, GameObject> EntityDict = new Dictionary<int, GameObject>();
    private void Awake()
    {
        // The last ResourceManager to wake becomes the static Instance, and OnDestroy clears it.
        Instance = this;
    }

    private void OnDestroy()
    {
        Instance = null;
    }

    public GameObject LoadObj(string path)
    {
        if (ObjectDict.TryGetValue(path, out GameObject obj))
        {
            return obj;
        }
        // A missing asset loads as null and that null is cached too, so later calls return null
        // without trying again.
        obj = Resources.Load<GameObject>(path);
        ObjectDict.Add(path, obj);
        return obj;
    }

    // 加载图片
    public Texture2D LoadTexture(string path)
    {
        if (TextureDict.TryGetValue(path, out Texture2D texture))
        {
            return texture;
        }
        texture = Resources.Load<Texture2D>(IMAGE_PATH + path);
        TextureDict.Add(path, texture);
        return texture;
    }

    // 加载图片
    public bool LoadTextureAsync(string path, Action<Texture2D> callback)
    {
        // Returns true when the callback already ran from the cache, false when it will run later
        // from the coroutine.
        if (TextureDict.TryGetValue(path, out Texture2D texture))
        {
            callback(texture);
            return true;
        }
        StartCoroutine(DoLoadTextureAsync(path, callback));
        return false;
    }
    IEnumerator DoLoadTextureAsync(string path, Action<Texture2D> callback)
    {
        var request = Resources.LoadAsync<Texture2D>(IMAGE_PATH + path);
        yield return request;
        var texture = request.asset as Texture2D;
        // Two async loads of the same path can be in flight at once; the one that finishes second
        // keeps the first entry instead of throwing on a duplicate key.
        if (!(TextureDict.ContainsKey(path)))
        {
            TextureDict.Add(path, texture);
        }
        callback(texture);
    }

    public void UnloadTexture(string path)
    {
        TextureDict.Remove(path);
    }

    public Sprite LoadSpriteStandalone(string path)
    {
        // Not cached: each call loads again.
        return Resources.Load<Sprite>(IMAGE_PATH + path);
    }

    public Sprite LoadSprite(string spriteName)
    {
        if (spriteName == null)
        {
            LogUtils.Error("LoadSprite spriteName == null");
            return null;
        }
        if (!(SpriteDict.TryGetValue(spriteName, out Sprite sprite)))
        {
            // For "ui/icon" the atlas is "ui" and the sprite "icon". A name with fewer than two
            // non-empty parts returns null, and any part after the second is not used in the atlas
            // lookup.
            var arr = spriteName.Split(new string[] { "/" }, StringSplitOptions.RemoveEmptyEntries);
            if (arr.Length < 2) return null;
            string atlasName = arr[0];

            if (ConfigSingleton<SpriteAtlasListConfig, SpriteAtlasListPath>.Instance.SpriteAtlasList.Contains(atlasName))
            {
                // Atlas sprites are not put in SpriteDict; only the atlas itself is cached, so
                // each call fetches the sprite from it again.
                sprite = LoadSpriteFromAtlas(atlasName, arr[1]);
            }
            else
            {
                // The whole name, slashes included, becomes the path under IMAGE_PATH.
                sprite = LoadSpriteFromImage(spriteName);
            }
        }
        return sprite;
    }
    private Sprite LoadSpriteFromAtlas(string atlasName, string spriteName)
    {
        return LoadAtlas(atlasName).GetSprite(spriteName);
    }
    /// <summary>
    /// Atlas sprites are taken from the atlas once it is loaded; other names load as a single image.
    /// </summary>
    public void LoadSpriteAsync(string spriteName, Action<Sprite> callback)
    {
        if (SpriteDict.TryGetValue(spriteName, out Sprite sprite))
        {
            callback(sprite);
            return;
        }
        // Same split rules as LoadSprite: fewer than two parts calls back with null.
        var arr = spriteName.Split(new string[] { "/" }, StringSplitOptions.RemoveEmptyEntries);
        if (arr.Length < 2)
        {
            callback(null);
            return;
        }
        string atlasName = arr[0];
        if (!ConfigSingleton<SpriteAtlasListConfig, SpriteAtlasListPath>.Instance.SpriteAtlasList.Contains(atlasName))
        {
            LoadSpriteFromImageAsync(spriteName, callback);
            return;
        }
        // The callback runs after the atlas is cached, whether it was there already or loads now.
        StartCoroutine(LoadAtlasAsync(atlasName, () =>
        {
            callback(LoadSpriteFromAtlas(atlasName, arr[1]));
        }
        ));
    }

    public Sprite LoadSpriteFromImage(string spriteName)
    {
        if (!(SpriteDict.TryGetValue(spriteName, out Sprite sprite)))
        {
            sprite = Resources.Load<Sprite>(IMAGE_PATH + spriteName);
            SpriteDict.Add(spriteName, sprite);
        }
        return sprite;
    }
    public void LoadSpriteFromImageAsync(string spriteName, Action<Sprite> callback)
    {
        StartCoroutine(DoLoadSpriteFromImageAsync(spriteName, callback));
    }
    IEnumerator DoLoadSpriteFromImageAsync(string spriteName, Action<Sprite> callback)
    {
        // The cache is checked again here because this coroutine can be started directly through
        // the public LoadSpriteFromImageAsync.
        if (SpriteDict.TryGetValue(spriteName, out Sprite sprite))
        {
            callback(sprite);
            yield break;
        }
        var request = Resources.LoadAsync<Sprite>(IMAGE_PATH + spriteName);
        yield return request;
        sprite = request.asset as Sprite;
        // Another load of the same name may have finished while this one was waiting; the entry
        // that is already cached is kept, as in the texture and atlas loaders.
        if (!(SpriteDict.ContainsKey(spriteName)))
        {
            SpriteDict.Add(spriteName, sprite);
        }
        callback(sprite);
    }

    public Sprite[] LoadSprites(string atlasName)
    {
        var atlas = LoadAtlas(atlasName);
        // The array is sized to the atlas's sprite count so GetSprites fills it completely.
        Sprite[] sprites = new Sprite[atlas.spriteCount];
        atlas.GetSprites(sprites);
        return sprites;
    }

    public void LoadSpritesAsync(string atlasName, Action<Sprite[]> callback)
    {
        // With the atlas already cached, the callback runs synchronously before this method
        // returns.
        if (AtlasDict.ContainsKey(atlasName))
        {
            callback(LoadSprites(atlasName));
            return;
        }

        StartCoroutine(LoadAtlasAsync(atlasName, () =>
        {
            callback(LoadSprites(atlasName));
        }
        ));
    }

    private SpriteAtlas LoadAtlas(string atlasName)
    {
        if (!(AtlasDict.TryGetValue(atlasName, out SpriteAtlas atlas)))
        {
            atlas = Resources.Load<SpriteAtlas>(SPRITE_ATLAS_PATH + atlasName);
            AtlasDict.Add(atlasName, atlas);
        }
        return atlas;
    }
    private IEnumerator LoadAtlasAsync(string atlasName, Action callback)
    {
        if (AtlasDict.TryGetValue(atlasName, out SpriteAtlas atlas))
        {
            callback();
            yield break;
        }
        var request = Resources.LoadAsync<SpriteAtlas>(SPRITE_ATLAS_PATH + atlasName);
        yield return request;
        atlas = request.asset as SpriteAtlas;
        if (!(AtlasDict.ContainsKey(atlasName)))
        {
            AtlasDict.Add(atlasName, atlas);
        }
        callback();
    }

    public void UnloadAtlas(string atlas)
    {
        AtlasDict.Remove(atlas);
        // Keys are copied first because entries are removed while looping. Every cached sprite
        // whose name starts with the atlas name and a slash is dropped, for example "ui/icon" for
        // atlas "ui".
        foreach (var key in new List<string>(SpriteDict.Keys))
        {
            if (key.StartsWith(atlas + "/"))
            {
                SpriteDict.Remove(key);
            }
        }
    }

    // 加载预制体
    public GameObject LoadPrefab(string path)
    {
        if (!(PrefabDict.TryGetValue(path, out GameObject prefab)))
        {
            prefab = Resources.Load<GameObject>(PREFAB_PATH + path);
            PrefabDict.Add(path, prefab);
        }
        return prefab;
    }

    // 加载预制体
    public bool LoadPrefabAsync(string path, Action<GameObject> callback)
    {
        if (PrefabDict.TryGetValue(path, out GameObject prefab))
        {
            callback(prefab);
            return true;
        }
        StartCoroutine(DoLoadPrefabAsync(path, callback));
        return false;
    }
    IEnumerator DoLoadPrefabAsync(string path, Action<GameObject> callback)
    {
        var request = Resources.LoadAsync<GameObject>(PREFAB_PATH + path);
        yield return request;
        var prefab = request.asset as GameObject;
        if (!(PrefabDict.ContainsKey(path)))
        {
            PrefabDict.Add(path, prefab);
        }
        callback(prefab);
    }

    // 加载音频
    public AudioClip LoadAudio(string path)
    {
        if (!(AudioDict.TryGetValue(path, out AudioClip audioClip)))
        {
            audioClip = Resources.Load<AudioClip>(AUDIO_PATH + path);
            AudioDict.Add(path, audioClip);
        }
        return audioClip;
    }

    public Font LoadFont(string fontName)
    {

        if (!(FontDict.TryGetValue(fontName, out Font font)))
        {
            var fontProxyObj = Resources.Load<GameObject>(FONT_PROXY_PATH + fontName);
            if (fontProxyObj != null)
            {
                // A proxy prefab holds the font; without one, null is cached for that name.
                font = fontProxyObj.GetComponent<FontProxy>().myFont;
            }
            FontDict.Add(fontName, font);
        }
        return font;
    }

    public string ToEquipPath(int equipId)
    {
        // For id 7 this gives "Equip/equip_7", which LoadPrefab then prefixes with PREFAB_PATH.
        return string.Format(EQUIP_PATH, equipId);
    }

    public GameObject LoadEntity(int classId, Transform parent = null)
    {
        if (!(EntityDict.TryGetValue(classId, out GameObject prefab)))
        {
            prefab = Resources.Load<GameObject>(ToEntityPath(classId));
            EntityDict.Add(classId, prefab);
        }
        // The prefab is cached by class id, but every call creates a new instance under parent.
        GameObject obj = GameObject.Instantiate(prefab, parent);
        return obj;
    }

    public static string ToEntityPath(int classId)
    {
        // Outside play mode the full asset path ending in .prefab is built, for example
        // "Assets/Resources/Bundles/Prefabs/EC/D/1001.prefab" for directory D and id 1001. In play
        // mode the Resources path "Bundles/Prefabs/EC/D/1001" is used instead.
        if (!Application.isPlaying)
        {
            return string.Format(ENTITY_PATH_EDITOR, MyEntityManager.Instance.GetDir(classId), classId);
        }
        return string.Format(ENTITY_PATH, MyEntityManager.Instance.GetDir(classId), classId);
    }
}
