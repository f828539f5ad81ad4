/*
 * Binds StatusAutoDestroyComponent to a MyComponent with no info type or members.
 */
using UnityEngine;
using Common;

public class MyStatusAutoDestroy : MyComponent<StatusAutoDestroyComponent>
{
}
