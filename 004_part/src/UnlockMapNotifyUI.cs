/*
 * Shows the name of a newly unlocked map and plays its animation.
 */
using Common;
using Config;
using UnityEngine;

public class UnlockMapNotifyUI : MonoBehaviour, IWindowHandler
{
    public MultiLanguageText myText;

    public void OnClose()
    {

    }

    public void OnOpen(object obj)
    {
        PlayerWorldMapData worldMapData = obj as PlayerWorldMapData;

        // The world map index is looked up to get a ClassId, and that ClassId gives the map name.
        // The payload must be a PlayerWorldMapData.
        WorldMapInfo worldMapInfo = ConfigManager.Instance.GetParser<WorldMapInfoParser>().Get(worldMapData.Index);
        MapInfo mapInfo = ConfigManager.Instance.GetParser<MapInfoParser>().Get(worldMapInfo.ClassId);
        myText.Format(mapInfo.Name);

        // The Animator must have a state named "play".
        GetComponent<Animator>().Play("play");
    }
}
