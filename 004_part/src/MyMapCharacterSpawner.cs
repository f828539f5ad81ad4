/*
 * Scene binding for MapCharacterSpawnerComponent, adding nothing beyond MyComponent.
 */
using Common;
using UnityEngine;

public class MyMapCharacterSpawner : MyComponent<MapCharacterSpawnerComponent, MapCharacterSpawnerComponentInfo>
{
}
