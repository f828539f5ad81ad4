/*
 * Shows the main player's icon on a UI Image, a SpriteRenderer or both, swapping to a "_die"
 * variant of the same path when the status is Die. Icon updates recompute the path and SetStatus
 * changes only the variant; both then call UpdateIcon to reload.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerIconImage : PlayerUIBase
{
    public enum IconStatus
    {
        Normal,
        Die,
    }

    public Image myImage;
    public SpriteRenderer mySprite;

    string myIcon;

    IconStatus myStatus = IconStatus.Normal;

    protected override void HandlePlayerUpdate()
    {
        base.HandlePlayerUpdate();
        MeManager.MainPlayer.OnIconUpdate += MainPlayer_OnIconUpdate;
        // Called once directly so the icon shows without waiting for an update.
        MainPlayer_OnIconUpdate();
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        if(MeManager.MainPlayer != null)
        {
            MeManager.MainPlayer.OnIconUpdate -= MainPlayer_OnIconUpdate;
        }
    }

    private void MainPlayer_OnIconUpdate()
    {
        myIcon = Common.Formula.GetPlayerIcon( MeManager.MainPlayer.Icon );
        UpdateIcon();
    }

    public void SetStatus(IconStatus status)
    {
        // Setting the same status again skips the reload.
        if(myStatus == status) return;

        myStatus = status;
        UpdateIcon();
    }

    void UpdateIcon()
    {
        var iconUrl = myIcon;
        var status = myStatus;
        switch (status)
        {
            // A path "x" becomes "x_die"; Normal uses the path unchanged.
            case IconStatus.Die: iconUrl = myIcon + "_die"; break;
        }
        // Either target may be left unset, and unset targets are skipped. The Image uses
        // LoadSprite and the SpriteRenderer uses LoadSpriteStandalone.
        if(myImage != null)
        {
            myImage.sprite = ResourceManager.Instance.LoadSprite(iconUrl);
        }
        if (mySprite != null)
        {
            mySprite.sprite = ResourceManager.Instance.LoadSpriteStandalone(iconUrl);
        }
    }
}
