/*
 * Pops up the explore end panel when the map reports the end of a world exploration. If the
 * message already arrived before Init, it is handled at once and no subscription is made.
 */
using Common;

public class ExploreEndUI : MapUIBase
{
    private MapComponent Map;
    protected override void Init()
    {
        Map = MapRoot.Instance.myMap.Component;
        if (Map.WorldExploreEndMsg != null)
        {
            Map_OnWorldExploreEnd(Map.Container.Id, Map.WorldExploreEndMsg);
            return;
        }
        Map.OnWorldExploreEnd += Map_OnWorldExploreEnd;
    }

    /// <summary>
    /// Map is null if Init never ran, so the guard prevents a null dereference here.
    /// </summary>
    protected override void OnDestroy()
    {
        base.OnDestroy();
        if (Map != null)
        {
            Map.OnWorldExploreEnd -= Map_OnWorldExploreEnd;
        }
    }

    private void Map_OnWorldExploreEnd(long mapId, WorldExploreEndMsg msg)
    {
        WindowManager.Instance.Popup(WindowName.EXPLORE_END_PANEL).GetComponent<ExploreEndPanel>().Init(msg, Map.PreRecord);
    }
}
