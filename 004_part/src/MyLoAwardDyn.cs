/*
 * Binds LoAwardDynComponent and its info type to a MyComponent, adding nothing.
 */
using UnityEngine;
using Common;

public class MyLoAwardDyn : MyComponent<LoAwardDynComponent,LoAwardDynComponentInfo>
{
}
