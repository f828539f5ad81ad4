/*
 * Scene binding for StageConLevelComponent, adding nothing beyond MyComponent.
 */
using Common;
using UnityEngine;

public class MyStageConLevel : MyComponent<StageConLevelComponent, StageConLevelComponentInfo>
{
}
