/*
 * Shows the main player's character texture, chosen from the player's icon, and reloads it
 * whenever the icon changes.
 */
using UnityEngine.UI;

public class PlayerCharacterImage : PlayerUIBase
{
    public RawImage myImage;

    protected override void HandlePlayerUpdate()
    {
        base.HandlePlayerUpdate();
        UpdateUI();
        // The handler is removed in OnDestroy only while MainPlayer still exists.
        MeManager.MainPlayer.OnIconUpdate += MainPlayer_OnIconUpdate;
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        if(MeManager.MainPlayer != null)
        {
            MeManager.MainPlayer.OnIconUpdate -= MainPlayer_OnIconUpdate;
        }
    }

    void UpdateUI()
    {
        myImage.texture = ResourceManager.Instance.LoadTexture(Common.Formula.GetPlayerImage(MeManager.MainPlayer.Icon));
    }

    private void MainPlayer_OnIconUpdate()
    {
        UpdateUI();
    }
}
