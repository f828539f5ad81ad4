/*
 * Scene binding for AreaExploreSpawnerComponent, adding nothing beyond MyComponent.
 */
using UnityEngine;
using Common;

public class MyAreaExploreSpawner : MyComponent<AreaExploreSpawnerComponent>
{
}
