/*
 * Scene binding for StageResultAddActionPowerComponent, adding nothing beyond MyComponent.
 */
using Common;
using UnityEngine;

public class MyStageResultAddActionPower : MyComponent<StageResultAddActionPowerComponent, StageResultAddActionPowerComponentInfo>
{
}
