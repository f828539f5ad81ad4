/*
 * Shows the localised name of the main player's Jingjie and updates it on each Jingjie change.
 */
using UnityEngine;
using UnityEngine.UI;
using Config;
using Common;

public class PlayerJingjieText : PlayerUIBase
{
    public Text myText;

    protected override void HandlePlayerUpdate()
    {
        MeManager.MainPlayer.OnJingjieUpdate += Refresh;
        Refresh(MeManager.MainPlayer.Jingjie);
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        if(MeManager.MainPlayer != null)
        {
            MeManager.MainPlayer.OnJingjieUpdate -= Refresh;
        }
    }

    /// <summary>
    /// The text is built from the player's current Jingjie, not from the argument.
    /// </summary>
    void Refresh(Jingjie jingjie)
    {
        myText.text = LanguageManager.Instance.GetEnumName(MeManager.MainPlayer.Jingjie);
    }
}
