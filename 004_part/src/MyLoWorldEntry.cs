/*
 * Binds LoWorldEntryComponent and its info type to a MyComponent, adding nothing.
 */
using UnityEngine;
using Common;

public class MyLoWorldEntry : MyComponent<LoWorldEntryComponent,LoWorldEntryComponentInfo>
{
}
