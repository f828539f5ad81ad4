/*
 * Binds MonsterSpawnerComponent to a MyComponent with no info type or members.
 */
using UnityEngine;
using Common;

public class MyMonsterSpawner : MyComponent<MonsterSpawnerComponent>
{
}
