/*
 * A MyComponent subclass for GridMoverComponent that adds no members.
 */
using Common;
using UnityEngine;

public class MyGridMover : MyComponent<GridMoverComponent, GridMoverComponentInfo>
{
    
}
