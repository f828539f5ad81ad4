/*
 * Binds LoEntityComponent and its info type to a MyComponent, adding nothing.
 */
using UnityEngine;
using Common;

public class MyLoEntity : MyComponent<LoEntityComponent,LoEntityComponentInfo>
{
}
