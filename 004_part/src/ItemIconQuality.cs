/*
 * Shows an item's sprite with at most one quality prefab active, or a placeholder when the id is
 * not in config. The quality comes from a function supplied by the caller; the one-argument Init
 * supplies one that reads it from config.
 */
using Common;
using System;
using UnityEngine;
using UnityEngine.UI;
using Config;

public class ItemIconQuality : MonoBehaviour
{
    public Image myIcon;
    public GameObject myNoneObj;

    public GameObject[] myQualityPrefabs;

    public ItemInfo ItemInfo { get; private set; }

    public void Init(int itemId)
    {
        // The quality comes from the config, and White is used when the id is unknown.
        Init(itemId, () =>
        {
            var item = ConfigManager.Instance.GetParser<ItemInfoParser>().Get(itemId);
            if (item != null)
            {
                return item.Quality;
            }

            return Common.Quality.White;
        });
    }

    public void Init(int itemId, Func<Quality> getQuality)
    {
        ItemInfo = ConfigManager.Instance.GetParser<ItemInfoParser>().Get(itemId);
        // getQuality runs even when the item is missing, and its result is then unused.
        var quality = getQuality();

        if (ItemInfo == null)
        {
            // For an unknown id, the icon and every quality prefab are hidden and myNoneObj is
            // shown.
            myIcon.gameObject.SetActive(false);
            myNoneObj.SetActive(true);
            for (int i = 0; i < myQualityPrefabs.Length; ++i)
            {
                myQualityPrefabs[i].SetActive(false);
            }

            return;
        }

        myIcon.gameObject.SetActive(true);
        myIcon.sprite = ResourceManager.Instance.LoadSprite(ItemInfo.Icon);
        myNoneObj.SetActive(false);

        for (int i = 0; i < myQualityPrefabs.Length; ++i)
        {
            // The Quality value indexes myQualityPrefabs; for example, quality 2 activates only
            // the third prefab. A value past the end of the array leaves all of them off.
            myQualityPrefabs[i].SetActive((int)quality == i);
        }
    }
}
