/*
 * Binds LoEventStageStateComponent and its info type to a MyComponent, adding nothing.
 */
using UnityEngine;
using Common;
public class MyLoEventStageState : MyComponent<LoEventStageStateComponent,LoEventStageStateComponentInfo>
{
}
