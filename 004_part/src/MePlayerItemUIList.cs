/*
 * Shows only those child UI objects whose paired id appears in the given list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class MePlayerItemUIList : MonoBehaviour
{
    public List<int> myIdList;
    public List<GameObject> myUIList;

    public void Init(List<int> idList)
    {
        // myUIList is paired by index with myIdList and must be at least as long. With myIdList
        // [7, 8] and idList [8], the first object is hidden and the second shown; a null idList
        // hides all of them.
        for (int i = 0; i < myIdList.Count; i++)
        {
            var show = idList != null && idList.Contains(myIdList[i]);
            myUIList[i].gameObject.SetActive(show);
        }
    }
}
