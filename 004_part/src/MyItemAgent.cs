/*
 * A MyComponent subclass for ItemAgentComponent that adds no members.
 */
using Common;
using Config;

public class MyItemAgent : MyComponent<ItemAgentComponent>
{
    
}
