/*
 * Shows one entry in the map selection list: the configured map name, plus either a locked label
 * or the exploration progress of map myMapIndex.
 */
using Common;
using Config;
using UnityEngine;
using UnityEngine.UI;

public class MapSelectPanelItem : MonoBehaviour
{
    public int myMapIndex;
    public Text myNameText;
    public Text myProgressText;
    public Transform myPlayerSlot;
    protected CSLeaker __leaker;

    void Awake()
    {
        __leaker = CSLeaker.Create(this);
        Refresh();
    }

    private void Start()
    {
        WorldMapInfoParser parser = ConfigManager.Instance.GetParser<WorldMapInfoParser>();
        WorldMapInfo info = parser.Get(myMapIndex);
        // The name comes from MapInfo through the world map's ClassId, not from WorldMapInfo
        // itself.
        MapInfo mapInfo = ConfigManager.Instance.GetParser<MapInfoParser>().Get(info.ClassId);
        myNameText.text = mapInfo.Name;
    }

    public void Refresh()
    {
        if (!MeManager.MainPlayer.IsWorldMapActive(myMapIndex))
        {
            myProgressText.text = "未解锁";
            return;
        }
        var progress = Formula.CalcWorldMapProgress(MeManager.MainPlayer.GetWorldMapData(myMapIndex));
        // Progress is divided by 100 and truncated for the percent label, so 4567 shows 45%.
        myProgressText.text = string.Format("探索度:{0}%", (int)(progress / 100f));
    }
}
