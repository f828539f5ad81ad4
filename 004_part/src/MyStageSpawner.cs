/*
 * Scene binding for StageSpawnerComponent, adding nothing beyond MyComponent.
 */
using Common;
using UnityEngine;

public class MyStageSpawner : MyComponent<StageSpawnerComponent, StageSpawnerComponentInfo>
{
}
