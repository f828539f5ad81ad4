/*
 * Shows myPlayerObj while the main player is travelling. It refreshes on each player update and on
 * each player status change.
 */
using Common;
using UnityEngine;

/// <summary>
/// RequireComponent makes Unity add a PopupWindowBtn to the same GameObject.
/// </summary>
[RequireComponent(typeof(PopupWindowBtn))]
public class TravelButton : PlayerUIBase
{
    public GameObject myPlayerObj;
    protected override void HandlePlayerUpdate()
    {
        base.HandlePlayerUpdate();
        Refresh();
        // The status handler is added on each player update and removed in OnDestroy if a player
        // still exists.
        MeManager.MainPlayer.OnPlayerStatusUpdate += MainPlayer_OnPlayerStatusUpdate;
    }
    protected override void OnDestroy()
    {
        base.OnDestroy();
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
        // myPlayerObj is shown only while the player status is Travel.
        if (MeManager.MainPlayer.PlayerStatus == PlayerStatus.Travel)
        {
            myPlayerObj.SetActive(true);
        }
        else
        {
            myPlayerObj.SetActive(false);
        }
    }

}
