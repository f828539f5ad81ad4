/*
 * Binds LoTransformComponent and its info type to a MyComponent, adding nothing.
 */
using UnityEngine;
using Common;
public class MyLoTransform : MyComponent<LoTransformComponent,LoTransformComponentInfo>
{
}
