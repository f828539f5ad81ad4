/*
 * Swaps the main texture on the attached Renderer's material for the current language. It loads
 * the Resources image prefab named myKey, an underscore and the language, then takes its
 * MultiLanguageTextureHolder texture. It refreshes in Start and on each language change; a missing
 * prefab or holder keeps the old texture.
 */
using UnityEngine;

[RequireComponent(typeof(Renderer))]
public class MultiLanguageTexture : MultiLanguageUI
{
    public string myKey;
    
    private Renderer myCacheRenderer;

    public Renderer CacheRenderer
    {
        get
        {
            if (myCacheRenderer == null)
            {
                myCacheRenderer = GetComponent<Renderer>();
            }

            return myCacheRenderer;
        }
    }

    private void Start()
    {
        Refresh();
    }

    public override void Refresh()
    {
        var texGo = Resources.Load<GameObject>(string.Format("Bundles/Prefabs/Image/{0}_{1}", myKey,
            SettingManager.Instance.Language));
        if (texGo == null)
        {
            return;
        }

        var texHolder = texGo.GetComponent<MultiLanguageTextureHolder>();
        if (texHolder == null)
        {
            return;
        }

        CacheRenderer.material.mainTexture = texHolder.myTexture;
    }
}
