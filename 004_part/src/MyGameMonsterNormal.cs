/*
 * Binds GameMonsterNormalComponent and its info type to a MyComponent, adding nothing.
 */
using Common;

public class MyGameMonsterNormal : MyComponent<GameMonsterNormalComponent,GameMonsterNormalComponentInfo>
{
}
