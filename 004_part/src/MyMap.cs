/*
 * Scene binding for map data; its static Instance follows the most recently enabled map and is
 * cleared on disable.
 */
using Common;
using UnityEngine;

public class MyMap : MyComponent<MapComponent, MapComponentInfo>
{
    public static MyMap Instance;

    private void OnEnable()
    {
        Instance = this;
    }

    private void OnDisable()
    {
        Instance = null;
    }
}
