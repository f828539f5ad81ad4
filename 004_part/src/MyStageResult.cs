/*
 * Scene binding for StageResultComponent, adding nothing beyond MyComponent.
 */
using Common;
using UnityEngine;

public class MyStageResult : MyComponent<StageResultComponent>
{
}
