/*
 * Shows one of several child objects when this object's type and index match the manager's current
 * choice. The child shown is the one paired with the icon string equal to the player's icon. It
 * re-evaluates on init, on each manager choice change and when the player's icon changes.
 */
using System.Collections.Generic;
using UnityEngine;

public class HomeBehaviourObj : PlayerUIBase
{
    public HomeBehaviourType myType;
    public int myIndex;

    public List<string> myPlayerIcon;
    public List<GameObject> myObj;

    protected override void Start()
    {
        base.Start();

        // If the manager does not exist at Start, this object never subscribes and refreshes only
        // on icon changes.
        if (HomeBehaviourManager.Instance != null)
        {
            HomeBehaviourManager.Instance.OnHomeBehaviourTypeUpdate += Instance_OnHomeBehaviourTypeUpdate;
        }
    }

    protected override void Init()
    {
        base.Init();
        Refresh();
    }

    protected override void HandlePlayerUpdate()
    {
        base.HandlePlayerUpdate();
        MeManager.MainPlayer.OnIconUpdate += MainPlayer_OnIconUpdate;
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();

        if (MeManager.MainPlayer != null)
        {
            MeManager.MainPlayer.OnIconUpdate -= MainPlayer_OnIconUpdate;
        }

        if (HomeBehaviourManager.Instance != null)
        {
            HomeBehaviourManager.Instance.OnHomeBehaviourTypeUpdate -= Instance_OnHomeBehaviourTypeUpdate;
        }
    }

    void Instance_OnHomeBehaviourTypeUpdate(HomeBehaviourType? obj)
    {
        Refresh();
    }

    void MainPlayer_OnIconUpdate()
    {
        Refresh();
    }

    void Refresh()
    {
        if (HomeBehaviourManager.Instance == null)
        { return; }

        if (MeManager.MainPlayer == null)
        { return; }

        // A null current type never equals myType, so every child is hidden.
        bool curTypeFlag = (myType == HomeBehaviourManager.Instance.myCurrentHomeBehaviourType && myIndex == HomeBehaviourManager.Instance.myCurrentHomeBehaviourIndex);
        // myPlayerIcon and myObj are parallel lists; myObj needs at least as many entries as
        // myPlayerIcon.
        for (int i = 0; i < myPlayerIcon.Count; ++i)
        {
            if (MeManager.MainPlayer.Icon == myPlayerIcon[i])
            {
                myObj[i].SetActive(curTypeFlag);
            }
            else
            {
                myObj[i].SetActive(false);
            }
        }
    }
}
