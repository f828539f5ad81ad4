/*
 * Binds LoSpawnUnlockComponent to a MyComponent with no info type or members.
 */
using UnityEngine;
using Common;
public class MyLoSpawnUnlock : MyComponent<LoSpawnUnlockComponent>
{
}
