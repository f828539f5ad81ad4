/*
 * Popup describing an item. Init loads the icon, name, type and description from config, enables
 * the quality objects that match the item's quality, and lists the sources from ItemGetManager as
 * rows under myGetSlot. myItemGetObjs are shown only when at least one source exists.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;
using Common;
using Config;

public class ItemInfoDialog : UIView
{
    public Image myIcon;
    public Text myNameText;
    public Text myTypeText;
    public Text myDescText;
    public GameObject myGetPrefab;
    public Transform myGetSlot;
    public List<GameObjectList> myQualityObjs;

    [Tooltip("物品来源显示的物件")]
    public List<GameObject> myItemGetObjs;

    /// <summary>
    /// Stored on the dialog, which is passed to each source row's Init.
    /// </summary>
    [System.NonSerialized] public int myItemId;
    [System.NonSerialized] public int myRequireCount;

    public void Init(int itemId, int requireCount = 0)
    {
        myItemId = itemId;
        myRequireCount = requireCount;

        var info = ConfigManager.Instance.GetParser<ItemInfoParser>().Get(itemId);
        myIcon.sprite = ResourceManager.Instance.LoadSprite(info.Icon);

        myNameText.text = Formula.GetItemName(itemId);

        myTypeText.text = Formula.GetItemTypeText(info.ItemType);
        myDescText.text = Formula.GetItemDesc(itemId);
        
        for (int i = 0; i < myQualityObjs.Count; ++i)
        {
            foreach (var each in myQualityObjs[i].myObjs)
            {
                // The list index matches the Quality value; for example, quality 1 enables every
                // object in the second list and disables all the others.
                each.SetActive((int)info.Quality == i);
            }
        }

        var getInfoList = ItemGetManager.Instance.Get(itemId);

        // Only active children are removed, so an inactive template child survives; each new row
        // is activated explicitly.
        UIUtils.DestroyActivedChildren(myGetSlot);
        // A null or empty source list hides the whole source section.
        bool showGetSlot = getInfoList != null && getInfoList.Count > 0;
        if (showGetSlot)
        {
            foreach (var each in getInfoList)
            {
                var getItem = UIUtils.Instantiate(myGetPrefab, myGetSlot, false);
                getItem.SetActive(true);
                // Each source entry is a pair, passed to the row as its two values together with
                // this dialog.
                getItem.GetComponent<ItemInfoDialogItem>().Init(each.Item1, each.Item2, this);
            }
        }

        foreach (var each in myItemGetObjs)
        {
            each.SetActive(showGetSlot);
        }
    }

    [Serializable]
    public class GameObjectList
    {
        public List<GameObject> myObjs;
    }
}
