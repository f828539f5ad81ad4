/*
 * Shows or hides a player marker depending on whether the main player is in Explore status. When
 * the player data arrives, it refreshes and subscribes to status updates, and it unsubscribes on
 * destroy.
 */
using Common;
using UnityEngine;

[RequireComponent(typeof(PopupWindowBtn))]
public class ExploreButton : PlayerUIBase
{
    public GameObject myPlayerObj;

    protected override void HandlePlayerUpdate()
    {
        base.HandlePlayerUpdate();
        Refresh();
        MeManager.MainPlayer.OnPlayerStatusUpdate += MainPlayer_OnPlayerStatusUpdate;
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        // MainPlayer may already be gone at teardown, so the unsubscribe is guarded.
        if (MeManager.MainPlayer != null)
        {
            MeManager.MainPlayer.OnPlayerStatusUpdate -= MainPlayer_OnPlayerStatusUpdate;
        }
    }

    private void MainPlayer_OnPlayerStatusUpdate(PlayerStatus arg1, PlayerStatus arg2)
    {
        Refresh();
    }

    public void Refresh()
    {
        // The player object shows only while the player is in Explore status.
        if (MeManager.MainPlayer.PlayerStatus == PlayerStatus.Explore)
        {
            myPlayerObj.SetActive(true);
            return;
        }
        myPlayerObj.SetActive(false);
    }
}
