/*
 * Binds AiBattleComponent and its info type to a MyComponent, adding nothing.
 */
using UnityEngine;
using Common;

public class MyAiBattle : MyComponent<AiBattleComponent,AiBattleComponentInfo>
{
}
