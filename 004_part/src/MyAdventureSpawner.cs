/*
 * Scene binding for AdventureSpawnerComponent, adding nothing beyond MyComponent.
 */
using Common;
using UnityEngine;

public class MyAdventureSpawner : MyComponent<AdventureSpawnerComponent>
{
}
