/*
 * Binds LoLevelComponent and its info type to a MyComponent, adding nothing.
 */
using Common;

public class MyLoLevel : MyComponent<LoLevelComponent,LoLevelComponentInfo>
{
}
