/*
 * Claims game-end awards for the current game while the panel is enabled, without showing any of
 * them.
 */
using Common;
using UnityEngine;
using UnityEngine.UI;
using static AwardManager;

public class GameLosePanel : GameUIBase 
{
    private void OnEnable()
    {
        AwardManager.Instance.RegisterHandler(HandleAward);
    }

    private void OnDisable()
    {
        if (AwardManager.Instance != null)
        {
            AwardManager.Instance.RemoveHandler(HandleAward);
        }
    }

    private bool HandleAward(PlayerAwardMsg msg)
    {
        if (msg.SourceData.SourceOperate != SourceOperate.GameEnd)
        {
            return false;
        }

        AsGameEnd data = msg.SourceData as AsGameEnd;

        if (data == null || data.GameId != MeManager.MainGame.Container.Id)
        {
            return false;
        }
        // Accepts the message but shows nothing.
        return true;
    }
}
