/*
 * Lets the player start or end travel on the map chosen in the map selector. Refresh swaps the
 * start and end buttons, shows the travel marker, selects the player's hang-up map and blocks the
 * selector while travelling. It runs once in Init and again on every player status change. The
 * start and end operations only report errors, so the panel changes only through Refresh.
 */
using UnityEngine;
using UnityEngine.UI;
using Common;

public class TravelPanel : PlayerUIBase
{
    public Button myStartTravelBtn;
    public Button myEndTravelBtn;
    public MapSelectPanel myMapSelectPanel;
    public GameObject myTravelObj;
    private void Awake()
    {
        myStartTravelBtn.onClick.AddListener(StartTravel);
        myEndTravelBtn.onClick.AddListener(EndTravel);
    }
    protected override void HandlePlayerUpdate()
    {
        base.HandlePlayerUpdate();
        // The status handler is added here and removed in OnDestroy if MainPlayer still exists.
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
    protected override void Init()
    {
        base.Init();
        // Init runs once per panel, and later changes arrive through the status event.
        Refresh();
    }
    private void Refresh()
    {
        // Travel status is treated as travelling.
        bool isTraveling = MeManager.MainPlayer.PlayerStatus == PlayerStatus.Travel;
        {
            myStartTravelBtn.gameObject.SetActive(!isTraveling);
            myEndTravelBtn.gameObject.SetActive(isTraveling);
            myTravelObj.SetActive(isTraveling);
            // The selector always shows HangUpMapIndex, which replaces any map the player picked
            // but did not start.
            myMapSelectPanel.SetSelectedMap(MeManager.MainPlayer.HangUpData.HangUpMapIndex);
            // Raycasts are blocked while travelling, so the map choice cannot change mid-travel.
            myMapSelectPanel.SetBlockRaycasts(!isTraveling);
        }
    }

    private void StartTravel()
    {
        // Travel starts on the currently selected map index. A nonzero error code pops its
        // localized error text.
        OperPlayerStartTravel.DoOperation(this.myMapSelectPanel.SelectedMapIndex, delegate (int ec)
            {
                if (ec != 0)
                {
                    MessageDialog.Popup(LanguageManager.Instance.GetErrText(ec));
                }
            });
    }

    private void EndTravel()
    {
        // A zero code does nothing here, and any nonzero code is shown as a localized message.
        OperPlayerEndTravel.DoOperation(delegate (int ec)
            {
                if (ec != 0)
                {
                    MessageDialog.Popup(LanguageManager.Instance.GetErrText(ec));
                }
            });
    }
}
