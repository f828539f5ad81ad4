/*
 * Swaps the attached RawImage's texture for the current language. It loads the Resources image
 * prefab named myKey, an underscore and the language, then copies the texture of the RawImage on
 * it. It refreshes in Start and on each language change; a missing prefab or RawImage keeps the
 * old texture.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(RawImage))]
public class MultiLanguageRawImage : MultiLanguageUI
{
    public string myKey;

    private RawImage myCacheRawImage;

    public RawImage CacheRawImage
    {
        get
        {
            if (myCacheRawImage == null)
            {
                myCacheRawImage = GetComponent<RawImage>();
            }

            return myCacheRawImage;
        }
    }

    private void Start()
    {
        Refresh();
    }

    public override void Refresh()
    {
        var imageGo = Resources.Load<GameObject>(string.Format("Bundles/Prefabs/Image/{0}_{1}", myKey,
            SettingManager.Instance.Language));
        if (imageGo == null)
        {
            return;
        }

        var rawImage = imageGo.GetComponent<RawImage>();
        if (rawImage == null)
        {
            return;
        }

        CacheRawImage.texture = rawImage.texture;
    }
}
