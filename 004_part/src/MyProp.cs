/*
 * A MyComponent subclass for PropComponent that adds no members.
 */
using Common;

public class MyProp : MyComponent<PropComponent, PropComponentInfo>
{

}
