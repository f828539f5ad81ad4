/*
 * Shows each fixed-reward item only while the player can still claim it. Visibility is set at
 * Start and again when a claim event arrives for an id this object holds.
 */
using System.Collections.Generic;
using UnityEngine;
using Common;

public class HomeFixedReward : MonoBehaviour
{
    public List<HomeFixedRewardItem> myItems;
    /// <summary>
    /// Id lookup built in Awake; a duplicate myId makes Dictionary.Add throw.
    /// </summary>
    Dictionary<int, HomeFixedRewardItem> myItemDict = new Dictionary<int, HomeFixedRewardItem>();
    protected CSLeaker __leaker;

    void Awake()
    {
        MyEventManager.OnGetFixedReward += MyEventManager_OnGetFixedReward;
        foreach (HomeFixedRewardItem item in myItems)
        {
            myItemDict.Add(item.myId, item);
        }
        __leaker = CSLeaker.Create(this);
    }

    void Start()
    {
        foreach (HomeFixedRewardItem item in myItems)
        {
            item.gameObject.SetActive(MeManager.MainPlayer.CanGetFixedReward(item.myId));
        }
    }

    void OnDestroy()
    {
        MyEventManager.OnGetFixedReward -= MyEventManager_OnGetFixedReward;
    }

    void MyEventManager_OnGetFixedReward(int id)
    {
        HomeFixedRewardItem item;
        // Claim events for ids not listed here are ignored.
        if (!myItemDict.TryGetValue(id, out item))
        {
            return;
        }

        item.gameObject.SetActive(MeManager.MainPlayer.CanGetFixedReward(item.myId));
    }
}
