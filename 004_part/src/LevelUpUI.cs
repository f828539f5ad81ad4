/*
 * Offers the level-up dialog once at Start and again every time the main player's level changes.
 */
using UnityEngine;

public class LevelUpUI : MonoBehaviour
{
    private void Start()
    {
        LevelUpConfirmDialog.TryPopup();
        // Start reads MainPlayer without a null check, so a player must exist by then.
        MeManager.MainPlayer.OnLevelUpdate += MainPlayer_OnLevelUpdate;
    }

    private void OnDestroy()
    {
        if (MeManager.MainPlayer != null)
        {
            MeManager.MainPlayer.OnLevelUpdate -= MainPlayer_OnLevelUpdate;
        }
    }

    private void MainPlayer_OnLevelUpdate(int obj)
    {
        LevelUpConfirmDialog.TryPopup();
    }
}
