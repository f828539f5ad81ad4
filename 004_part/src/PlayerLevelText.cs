/*
 * Shows the main player's level as "Lv." followed by the number, set in Init and redrawn on each
 * level update.
 */
using UnityEngine.UI;

public class PlayerLevelText : PlayerUIBase
{
    public Text myText;

    protected override void HandlePlayerUpdate()
    {
        MeManager.MainPlayer.OnLevelUpdate += MainPlayer_OnLevelUpdate;
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        if(MeManager.MainPlayer != null)
        {
            MeManager.MainPlayer.OnLevelUpdate -= MainPlayer_OnLevelUpdate;
        }
    }

    protected override void Init()
    {
        base.Init();
        Refresh();
    }

    /// <summary>
    /// The int argument is not read; the text is rebuilt from MainPlayer.Level.
    /// </summary>
    private void MainPlayer_OnLevelUpdate(int obj)
    {
        Refresh();
    }

    void Refresh()
    {
        myText.text = string.Format("Lv.{0}", MeManager.MainPlayer.Level);
    }
}
