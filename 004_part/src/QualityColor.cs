/*
 * Colours graphics and shadows and picks a frame object by item quality. It accepts an item id, an
 * item info or the quality itself.
 */
using System.Collections.Generic;
using Common;
using Config;
using UnityEngine;
using UnityEngine.UI;

public class QualityColor : MonoBehaviour
{
    public List<QualityColorType> myColorType;
    public List<Graphic> myImages;

    public List<GameObject> myObjs;

    public List<QualityColorType> myShadowColorType;
    public List<Shadow> myShadows;

    public void Init(int id)
    {
        var info = ConfigManager.Instance.GetParser<ItemInfoParser>().Get(id);
        Init(info);
    }

    public void Init(ItemInfo info)
    {
        Init(info.Quality);
    }
    
    public void Init(Quality q)
    {
        // myColorType and myImages are paired by index, as are myShadowColorType and myShadows,
        // and GlobalColors maps each colour type and quality to a colour.
        for (int i = 0; i < myColorType.Count; i++)
        {
            var ct = myColorType[i];
            myImages[i].color = GlobalColors.Instance.GetColorByQuality(ct, q);
        }

        for (int i = 0; i < myShadowColorType.Count; i++)
        {
            var ct = myShadowColorType[i];
            myShadows[i].effectColor = GlobalColors.Instance.GetColorByQuality(ct, q);
        }

        // Quality is used as an index into myObjs: a quality whose value is 2 activates myObjs[2]
        // and hides the rest; null entries are skipped.
        var index = (int)q;
        for (int i = 0; i < myObjs.Count; i++)
        {
            var go = myObjs[i];
            if (go != null)
            {
                go.SetActive(i == index);
            }
        }
    }

    public void HideAll()
    {
        for (int i = 0; i < myObjs.Count; i++)
        {
            var go = myObjs[i];
            if (go != null)
            {
                go.SetActive(false);
            }
        }
    }
}
