/*
 * Pops the map-unlock notice each time the main player gains world map data.
 */
using Common;
using UnityEngine;

public class UnlockMapHandler : PlayerUIBase
{
    protected override void Init()
    {
        base.Init();
        // The handler is subscribed in Init, which succeeds only once, so it is not added
        // repeatedly.
        MeManager.MainPlayer.OnAddWorldMapData += MainPlayer_OnAddWorldMapData;
    }
    protected override void OnDestroy()
    {
        base.OnDestroy();
        if (MeManager.MainPlayer != null)
        {
            MeManager.MainPlayer.OnAddWorldMapData -= MainPlayer_OnAddWorldMapData;
        }
    }
    private void MainPlayer_OnAddWorldMapData(PlayerWorldMapData obj)
    {
        // The new map data is passed as the window payload for the notice to read.
        WindowManager.Instance.Popup(WindowName.UNLOCK_MAP_NOTIFY_UI, obj);
    }
}
