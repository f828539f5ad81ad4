/*
 * Binds LoBehaviourSpawnComponent and its info type to a MyComponent, adding nothing.
 */
using UnityEngine;
using Common;

public class MyLoBehaviourSpawn : MyComponent<LoBehaviourSpawnComponent,LoBehaviourSpawnComponentInfo>
{
}
