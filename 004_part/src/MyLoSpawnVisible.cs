/*
 * Binds LoSpawnVisibleComponent to a MyComponent with no info type or members.
 */
using UnityEngine;
using Common;
public class MyLoSpawnVisible : MyComponent<LoSpawnVisibleComponent>
{
}
