/*
 * On Start, creates the list prefab under mySlot and shows in it only the item ids listed here.
 */
using System.Collections.Generic;
using UnityEngine;

public class MePlayerItemUIPrefab : MonoBehaviour
{
    public GameObject myUIPrefab;
    public Transform mySlot;

    public List<int> myPlayerItemList;
    void Start()
    {
        var go = UIUtils.Instantiate(myUIPrefab, mySlot, false);
        // The prefab's root must carry a MePlayerItemUIList, or the Init call fails.
        var comp = go.GetComponent<MePlayerItemUIList>();
        comp.Init(myPlayerItemList);
    }
}
