/*
 * Holds the map selection toggles and tracks which map is selected. Awake wires each item's toggle
 * to a shared handler and turns on the active map with the highest index. That sets
 * SelectedMapIndex, moves the selection marker under that item and raises OnSelectedMapChanged.
 * Refresh then makes only active maps clickable.
 */
using System.Collections.Generic;
using UnityEngine;
using Common;
using Config;
using UnityEngine.UI;
using System;

public class MapSelectPanel : MonoBehaviour
{
    public List<MapSelectPanelItem> myItems;
    public GameObject mySelectObj;

    [NonSerialized]
    public int SelectedMapIndex;
    protected CSLeaker __leaker;
    public event Action<int> OnSelectedMapChanged;
    void Awake()
    {
        MapSelectPanelItem defaultToggle = null;
        int index = -1;
        foreach (var item in myItems)
        {
            item.GetComponent<Toggle>().onValueChanged.AddListener((value) =>
            {
                onToggleValueChanged(value, item);
            });
            // index starts at -1, so any active map with a non-negative index can win. For
            // example, with maps 0, 1 and 2 active and map 3 locked, map 2 becomes the default.
            if(item.myMapIndex > index && MeManager.MainPlayer.IsWorldMapActive(item.myMapIndex))
            {
                defaultToggle = item;
                index = item.myMapIndex;
            }
        }
        defaultToggle.GetComponent<Toggle>().isOn = true;
        __leaker = CSLeaker.Create(this);
    }

    private void Start()
    {
        Refresh();
    }

    void onToggleValueChanged(bool value, MapSelectPanelItem item)
    {
        // Only a toggle turning on is handled; a toggle turning off is ignored.
        if (!value)
        {
            return;
        }
        SelectedMapIndex = item.myMapIndex;
        mySelectObj.transform.SetParent(item.myPlayerSlot);
        mySelectObj.transform.localPosition = Vector3.zero;
        OnSelectedMapChanged?.Invoke(item.myMapIndex);
    }

    public void Refresh()
    {
        foreach(var mapIndex in myItems)
        {
            Toggle t = mapIndex.GetComponent<Toggle>();
            bool isActive = MeManager.MainPlayer.IsWorldMapActive(mapIndex.myMapIndex);
            t.interactable = isActive;
        }
    }
    public void SetSelectedMap(int mapId)
    {
        foreach(var item in myItems)
        {
            if(MeManager.MainPlayer.HangUpData.HangUpMapIndex == item.myMapIndex)
            {
                item.GetComponent<Toggle>().isOn = true;
            }
        }
    }
    public void SetBlockRaycasts(bool value)
    {
        GetComponent<CanvasGroup>().blocksRaycasts = value;
    }
}
