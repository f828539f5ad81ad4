/*
 * Scene binding for StageBehTouchComponent, adding nothing beyond MyComponent.
 */
using Common;
using UnityEngine;

public class MyStageBehTouch : MyComponent<StageBehTouchComponent, StageBehTouchComponentInfo>
{
}
