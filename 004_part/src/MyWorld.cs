/*
 * Scene binding for WorldComponent, adding nothing beyond MyComponent.
 */
using Common;
using UnityEngine;

public class MyWorld : MyComponent<WorldComponent, WorldComponentInfo>
{
}
