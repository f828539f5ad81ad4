/*
 * Holds the home's random-reward items. Start gives each item its list position as its slot, and a
 * reward event for a slot refreshes only that item, so the slot number must be a valid index into
 * myItems.
 */
using System.Collections.Generic;
using Common;
using Config;
using Config.Parser;

public class HomeRandomReward : UnityEngine.MonoBehaviour
{
    public List<HomeRandomRewardItem> myItems;

    protected CSLeaker __leaker;

    void Awake() {
        MyEventManager.OnHomeRandomReward+=MyEventManager_OnHomeRandomReward;
        __leaker = CSLeaker.Create(this);
    }

    void Start() {
        for(int i=0;i<myItems.Count;i++) {
            myItems[i].Init(i);
        }
    }

    void OnDestroy() {
        MyEventManager.OnHomeRandomReward-=MyEventManager_OnHomeRandomReward;
    }

    private void MyEventManager_OnHomeRandomReward(int slot) {
        myItems[slot].Refresh();
    }
}
