/*
 * Binds LoWorldStageComponent and its info type to a MyComponent, adding nothing.
 */
using UnityEngine;
using Common;
public class MyLoWorldStage : MyComponent<LoWorldStageComponent,LoWorldStageComponentInfo>
{
}
