/*
 * Browses picture chapters. It builds a list of unlocked world-map indices, and a current index
 * chooses the visible chapter object, its toggle and the stages passed to PicturePanelChapter.
 * Toggle changes, stage-count updates and player updates only set myIsDirty, and Update then runs
 * RefreshChapter and Refresh once for that frame. The previous and next buttons call Refresh
 * directly. OnOpen moves to the chapter of a given stage and also pops up PictureInfoPanel for
 * that stage.
 */
using System.Collections.Generic;
using Common;
using UnityEngine;
using UnityEngine.UI;
using Config;

public class PicturePanel : PlayerUIBase, IWindowHandler
{
    public Text myTitle;
    public Button myPreBtn;
    public Button myNextBtn;
    public List<GameObject> myChapterObjs;
    public UIToggleGroup myToggleGroup;
    public List<UIToggle> myToggles;

    /// <summary>
    /// Refresh uses this one value as the WorldMapInfoParser key, as the position in myChapterObjs
    /// and myToggles, and in the comparison with the unlocked count, so all of these have to line
    /// up.
    /// </summary>
    private int myCurrentIndex;
    /// <summary>
    /// Batches several change signals into a single refresh. It is cleared only after Update has
    /// refreshed.
    /// </summary>
    private bool myIsDirty = false;
    private List<int> myUnlockChapters = new List<int>();
    
    private void Awake()
    {
        myPreBtn.onClick.AddListener(onPreBtnClick);
        myNextBtn.onClick.AddListener(onNextBtnClick);
        myToggleGroup.onToggleChanged += MyToggleGroup_onToggleChanged;
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        if (MeManager.MainPlayer != null)
        {
            MeManager.MainPlayer.OnStageCountUpdate -= MainPlayer_OnStageCountUpdate;
        }
        if (myToggleGroup != null)
        {
            myToggleGroup.onToggleChanged -= MyToggleGroup_onToggleChanged;
        }
    }

    private void MyToggleGroup_onToggleChanged(GameObject obj)
    {
        // The toggle's IntParam becomes the new index, and the redraw waits for Update.
        myCurrentIndex = obj.GetComponent<IntParam>().Param;
        myIsDirty = true;
    }

    void Update()
    {
        if (myIsDirty)
        {
            RefreshChapter();
            Refresh();
            myIsDirty = false;
        }
    }
    
    private void onPreBtnClick()
    {
        // There is no bounds check here. Refresh hides this button at index 0 and the next button
        // at the last unlocked position.
        myCurrentIndex--;
        Refresh();
    }
    
    private void onNextBtnClick()
    {
        myCurrentIndex ++;
        Refresh();
    }
    
    protected override void HandlePlayerUpdate()
    {
        base.HandlePlayerUpdate();
        // The stage-count subscription is made here, not in Awake; OnDestroy removes it if
        // MainPlayer still exists.
        MeManager.MainPlayer.OnStageCountUpdate += MainPlayer_OnStageCountUpdate;
        myIsDirty = true;
    }
    
    private void MainPlayer_OnStageCountUpdate(int stageId, int count)
    {
        myIsDirty = true;
    }
    
    private void RefreshChapter()
    {
        // The unlocked list is built only once, so later calls leave myCurrentIndex alone.
        // Example: world maps 0, 1 and 2 all active gives a count of 3, the toggle group shown,
        // and the index set to 2.
        if (myUnlockChapters.Count == 0)
        {
            var allWorldMapInfos = ConfigManager.Instance.GetParser<WorldMapInfoParser>().GetAll();
            foreach (var worldMapInfo in allWorldMapInfos)
            {
                if (MeManager.MainPlayer.IsWorldMapActive(worldMapInfo.Index))
                {
                    myUnlockChapters.Add(worldMapInfo.Index);
                }
            }
            myToggleGroup.gameObject.SetActive(myUnlockChapters.Count > 1);
            
            myCurrentIndex = myUnlockChapters.Count - 1;
            foreach (var toggle in myToggles)
            {
                var toggleIndex = toggle.GetComponent<IntParam>().Param;
                // Each toggle is shown only if its IntParam appears among the unlocked indices.
                toggle.gameObject.SetActive(myUnlockChapters.Contains(toggleIndex));
            }
        }
    }

    public void Refresh()
    {
        // The title comes from a chain of lookups: world map info, then its ClassId, then the map
        // info's Name.
        WorldMapInfo worldMapInfo = ConfigManager.Instance.GetParser<WorldMapInfoParser>().Get(myCurrentIndex);
        MapInfo mapInfo = ConfigManager.Instance.GetParser<MapInfoParser>().Get(worldMapInfo.ClassId);
        this.myTitle.text = mapInfo.Name;
        
        this.myPreBtn.gameObject.SetActive(this.myCurrentIndex != 0);
        this.myNextBtn.gameObject.SetActive(this.myCurrentIndex != myUnlockChapters.Count - 1);
        
        for (int i = 0; i < myChapterObjs.Count; i++)
        {
            myChapterObjs[i].SetActive(i == myCurrentIndex);
        }
        
        var list = ConfigManager.Instance.GetParser<StagePartInfoPictureParser>().GetInfosByIndex(myCurrentIndex);
        this.myChapterObjs[myCurrentIndex].GetComponent<PicturePanelChapter>().Init(list);
        myToggles[myCurrentIndex].isOn = true;
    }

    public void OnOpen(object data)
    {
        // Null data does nothing. Other data is cast with as, so data of another type gives null.
        if (data == null) return;
        StagePanelSwitchData switchData = data as StagePanelSwitchData;

        StagePartInfoPicture stagePartInfoPicture = ConfigManager.Instance.GetParser<StageInfoParser>().Get(switchData.StageId).GetPartInfo<StagePartInfoPicture>();
        // This must come before the index is set, because on its first run RefreshChapter
        // overwrites myCurrentIndex with the last unlocked position.
        RefreshChapter();
        myCurrentIndex = stagePartInfoPicture.WorldMapIndex;
        myIsDirty = true;
        WindowManager.Instance.Popup(WindowName.PICTURE_INFO_PANEL).GetComponent<PictureInfoPanel>().Init(stagePartInfoPicture);
    }

    public void OnClose()
    {
        
    }
}
