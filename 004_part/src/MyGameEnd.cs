/*
 * Binds GameEndComponent to a MyComponent with no info type and no added members.
 */
using Common;

public class MyGameEnd : MyComponent<GameEndComponent>
{
}
