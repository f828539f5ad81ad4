/*
 * A MyComponent subclass for ImmediateDestroyComponent that adds no members.
 */
using Common;

public class MyImmediateDestroy : MyComponent<ImmediateDestroyComponent>
{

}
