/*
 * Shows the exploration progress of the map chosen in MapSelectPanel, points each award item at
 * that map, and starts exploration from the start button. The refresh runs in Start and again
 * whenever the select panel reports a new map. The start request reads the selected index at click
 * time.
 */
using Common;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Config;

public class ExploreStartPanel : MonoBehaviour
{
    public Button myStartBtn;
    public MapSelectPanel myMapSelectPanel;
    public Slider myProgressSlider;
    public List<ExploreStartPanelAwardItem> myAwardItems;
    protected CSLeaker __leaker;

    void Awake()
    {
        myStartBtn.onClick.AddListener(onStartBtnClick);
        __leaker = CSLeaker.Create(this);
    }

    private void Start()
    {
        // By Start, MapSelectPanel's Awake has normally already chosen its default map, so
        // SelectedMapIndex is set when RefreshProgressReward first reads it.
        myMapSelectPanel.OnSelectedMapChanged += MyMapSelectPanel_OnSelectedMapChanged;
        RefreshProgressReward();
    }

    private void OnDestroy()
    {
        if(myMapSelectPanel != null)
        {
            myMapSelectPanel.OnSelectedMapChanged -= MyMapSelectPanel_OnSelectedMapChanged;
        }
    }

    private void MyMapSelectPanel_OnSelectedMapChanged(int obj)
    {
        RefreshProgressReward();
    }

    private void RefreshProgressReward()
    {
        int mapIndex = myMapSelectPanel.SelectedMapIndex;
        var cfg = ConfigManager.Instance.GetParser<WorldMapInfoParser>().Get(mapIndex);
        int progress = Formula.CalcWorldMapProgress(MeManager.MainPlayer.GetWorldMapData(mapIndex));
        myProgressSlider.value = Formula.Int2Float(progress);
        foreach(var item in myAwardItems)
        {
            item.Init(mapIndex);
        }
    }

    void onStartBtnClick()
    {
        OperPlayerExplore.DoOperation(myMapSelectPanel.SelectedMapIndex, (ec) =>
        {
            // Only failures are handled here, by showing the error text in a popup; success needs
            // no action in this callback.
            if (ec != ErrCode.EC_Success)
            {
                MessageDialog.Popup(LanguageManager.Instance.GetErrText(ec));
                return;
            }
        });
    }
}
