/*
 * Scene binding for StageConditionComponent, adding nothing beyond MyComponent.
 */
using Common;
using UnityEngine;

public class MyStageCondition : MyComponent<StageConditionComponent>
{
}
