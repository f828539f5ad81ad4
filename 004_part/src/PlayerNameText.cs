/*
 * Shows the main player's name, set in Init and redrawn whenever the player raises a name update.
 */
using UnityEngine.UI;

public class PlayerNameText : PlayerUIBase
{
    public Text myText;

    protected override void HandlePlayerUpdate()
    {
        base.HandlePlayerUpdate();
        MeManager.MainPlayer.OnNameUpdate += MainPlayer_OnNameUpdate;
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        if(MeManager.MainPlayer != null)
        {
            // The handler is removed only while MainPlayer still exists.
            MeManager.MainPlayer.OnNameUpdate -= MainPlayer_OnNameUpdate;
        }
    }

    private void MainPlayer_OnNameUpdate()
    {
        Refresh();
    }

    protected override void Init()
    {
        Refresh();
    }

    void Refresh()
    {
        myText.text = MeManager.MainPlayer.Name;
    }
}
