/*
 * Scene binding for AreaAgentComponent and its info type, adding nothing beyond MyComponent.
 */
using Common;
using UnityEngine;

public class MyAreaAgent : MyComponent<AreaAgentComponent, AreaAgentComponentInfo>
{
}
