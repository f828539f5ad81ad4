/*
 * A MyComponent subclass for RoundComponent that adds no members.
 */
using Common;

public class MyRound : MyComponent<RoundComponent>
{
    
}
