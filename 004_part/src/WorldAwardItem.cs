/*
 * Sets up one dropped award item from its item config. Weapons become a model on the weapon slot
 * when a slot is given, and other items show their icon sprite. A quality effect is added, and
 * expensive item types are enlarged.
 */
using Common;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class WorldAwardItem : MonoBehaviour
{
    public List<Quality> myQualityList;
    public List<GameObject> myEffectList;
    public Transform myContent;
    public SpriteRenderer mySprite;
    [Tooltip("如果指定了slot，则武器采用模型的方式挂到slot上，sprite将被禁用")]
    public Transform myWeaponSlot;
    public Transform myEffectSlot;
    public void Init(int itemId)
    {
        var item = Config.ConfigManager.Instance.GetParser<ItemInfoParser>().Get(itemId);
        if (myWeaponSlot != null && Const.WeaponTypes.Contains(item.ItemType))
        {
            UIUtils.Instantiate(ResourceManager.Instance.LoadPrefab(ResourceManager.Instance.ToEquipPath(item.ClassId)), myWeaponSlot, false);
            if (mySprite != null)
            {
                mySprite.gameObject.SetActive(false);
            }
        }
        else if (mySprite != null)
        {
            mySprite.sprite = ResourceManager.Instance.LoadSprite(item.Icon);
        }

        // myQualityList and myEffectList are parallel lists; a quality not in the list gets no
        // effect.
        int index = myQualityList.IndexOf(item.Quality);
        if (index >= 0)
        {
            UIUtils.Instantiate(myEffectList[index], myEffectSlot, false);
        }
        if (Const.ExpensiveItemTypes.Contains(item.ItemType))
        {
            // With the default 1.5, the content is drawn at one and a half times its size.
            myContent.localScale = Vector3.one * myExpensiveScale;
        }
    }

    public float myExpensiveScale = 1.5f;
}
