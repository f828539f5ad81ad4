/*
 * Binds GameSucMonsterDieComponent to a MyComponent with no info type or members.
 */
using Common;

public class MyGameSucMonsterDie : MyComponent<GameSucMonsterDieComponent>
{
}
