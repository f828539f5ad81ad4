/*
 * Builds one row per award from myPrefab under mySlot, skipping award ids listed in IgnoreItemId,
 * and hands each award to the row's AwardListPanelItem to fill in.
 */
using Common;
using System.Collections.Generic;
using UnityEngine;

public class AwardListPanel : MonoBehaviour
{
    public Transform mySlot;
    public GameObject myPrefab;
    /// <summary>
    /// Not serialized, so the list always starts from this initializer; callers can add ids at
    /// runtime, but only before Init, for them to take effect.
    /// </summary>
    [System.NonSerialized] public List<int> IgnoreItemId = new List<int>() { Const.FruitId };

    protected CSLeaker __leaker;

    private void Awake()
    {
        __leaker = CSLeaker.Create(this);
    }

    public void Init(PlayerAwardMsg msg)
    {
        Init(msg.DataList);
    }

    public void Init(List<AwardData> awardList)
    {
        foreach(var each in awardList)
        {
            if (IgnoreItemId.Contains(each.Id))
            {
                continue;
            }
            
            var item = UIUtils.Instantiate(myPrefab, mySlot, false);
            item.GetComponent<AwardListPanelItem>().Init(each);
            item.SetActive(true);
        }
    }
}
