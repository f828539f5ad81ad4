/*
 * A MyComponent subclass for TimeToLiveComponent that adds no members.
 */
using Common;

public class MyTimeToLive : MyComponent<TimeToLiveComponent>
{

}
