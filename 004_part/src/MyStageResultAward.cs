/*
 * Scene binding for StageResultAwardComponent, adding nothing beyond MyComponent.
 */
using Common;
using UnityEngine;

public class MyStageResultAward : MyComponent<StageResultAwardComponent, StageResultAwardComponentInfo>
{
}
