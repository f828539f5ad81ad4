/*
 * Shows the fast-forward button only when the stage allows it. GM players always get the button.
 */
using Common;
using Config;
using UnityEngine;
using UnityEngine.UI;

public class GameFastforwardBtn : GameUIBase
{
    public Button myBtn;

    protected override void Init()
    {
        base.Init();

        if (!MeManager.MainPlayer.Gm)
        {
            int stageId = MeManager.MainGame.StageId;
            StageInfo info = ConfigManager.Instance.GetParser<StageInfoParser>().Get(stageId);
            // A stage count of 0 means the first play, which is governed by FirstCanFastforward.
            // Later plays use RepeatCanFastforward.
            if (MeManager.MainPlayer.GetStageCount(stageId) == 0)
            {
                if (!info.FirstCanFastforward)
                {
                    // Hidden and returning early, so no click listener is added.
                    gameObject.SetActive(false);
                    return;
                }
            }
            else
            {
                if (!info.RepeatCanFastforward)
                {
                    gameObject.SetActive(false);
                    return;
                }
            }
        }

        myBtn.onClick.AddListener(HandleOnClick);
    }

    private void HandleOnClick()
    {
        GamePlayManager.Instance.Fastforward();
    }
}
