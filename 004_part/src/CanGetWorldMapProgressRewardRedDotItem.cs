/*
 * Shows a red dot when any tracked world map has a progress reward the main player can claim. In
 * Awake the tracked map indices come either from every configured world map (ListenAllMap) or from
 * the sibling MapSelectPanelItem, and in the second case the sibling Toggle is watched too. Toggle
 * changes and the reward event for a tracked map both call Refresh, and ShowRedDot then checks
 * each ProgressReward key of each tracked map.
 */
using Common;
using Config;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CanGetWorldMapProgressRewardRedDotItem : RedDotItemBase
{
    /// <summary>
    /// When true, Awake adds every configured map and looks up no Toggle, so the toggle check in
    /// ShowRedDot never hides the dot.
    /// </summary>
    public bool ListenAllMap;

    private Toggle myToggle;
    void Awake()
    {
        if (ListenAllMap)
        {
            WorldMapInfoParser parser = ConfigManager.Instance.GetParser<WorldMapInfoParser>();
            foreach (var info in parser.GetAll())
            {
                myMapIndex.Add(info.Index);
            }
        }
        else
        {
            myToggle = GetComponent<Toggle>();
            myToggle.onValueChanged.AddListener((value) =>
            {
                Refresh();
            });
            var selectItem = GetComponent<MapSelectPanelItem>();
            myMapIndex.Add(selectItem.myMapIndex);
        }
        MyEventManager.OnGetWorldMapProgressReward += MyEventManager_OnGetWorldMapProgressReward;
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        MyEventManager.OnGetWorldMapProgressReward -= MyEventManager_OnGetWorldMapProgressReward;
    }

    private void MyEventManager_OnGetWorldMapProgressReward(int index, int progress)
    {
        // Events for maps not tracked here are ignored, so a panel item reacts only to its own
        // map.
        if (!myMapIndex.Contains(index))
        {
            return;
        }
        Refresh();
    }

    private List<int> myMapIndex = new List<int>();
    public override bool ShowRedDot()
    {
        // A toggle that is on hides the dot, so the selected entry shows no dot even when its map
        // has rewards to claim.
        if(myToggle != null && myToggle.isOn)
        {
            return false;
        }
        WorldMapInfoParser parser = ConfigManager.Instance.GetParser<WorldMapInfoParser>();
        foreach (int mapIndex in myMapIndex)
        {
            WorldMapInfo info = parser.Get(mapIndex);
            foreach (var pair in info.ProgressReward)
            {
                var progress = pair.Key;
                if (MeManager.MainPlayer.CanGetProgressReward(mapIndex, progress))
                {
                    return true;
                }
            }
        }
        return false;
    }
}
