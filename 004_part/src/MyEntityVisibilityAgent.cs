/*
 * Scene binding for EntityVisibilityAgentComponent, adding nothing beyond MyComponent.
 */
using UnityEngine;
using Common;

public class MyEntityVisibilityAgent : MyComponent<EntityVisibilityAgentComponent>
{

}
