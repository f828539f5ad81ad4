/*
 * Binds PlayerSpawnerComponent and its info type to a MyComponent, adding nothing.
 */
using UnityEngine;
using Common;

public class MyPlayerSpawner : MyComponent<PlayerSpawnerComponent,PlayerSpawnerComponentInfo>
{
}
