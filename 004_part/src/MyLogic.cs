/*
 * Binds LogicComponent to a MyComponent with no info type or members.
 */
using UnityEngine;
using Common;
public class MyLogic : MyComponent<LogicComponent>
{
}
