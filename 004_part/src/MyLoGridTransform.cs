/*
 * Binds LoGridTransformComponent and its info type to a MyComponent, adding nothing.
 */
using UnityEngine;
using Common;
public class MyLoGridTransform : MyComponent<LoGridTransformComponent,LoGridTransformComponentInfo>
{
}
