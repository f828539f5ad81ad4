/*
 * Scene binding for StageResultActiveWorldMapComponent, adding nothing beyond MyComponent.
 */
using Common;
using UnityEngine;

public class MyStageResultActiveWorldMap : MyComponent<StageResultActiveWorldMapComponent, StageResultActiveWorldMapComponentInfo>
{
}
