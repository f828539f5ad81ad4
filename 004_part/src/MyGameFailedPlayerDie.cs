/*
 * Binds GameFailedPlayerDieComponent to a MyComponent with no info type or members.
 */
using Common;

public class MyGameFailedPlayerDie : MyComponent<GameFailedPlayerDieComponent>
{
}
