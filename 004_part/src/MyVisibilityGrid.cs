/*
 * Scene binding for VisibilityGridComponent, adding nothing beyond MyComponent.
 */
using Common;
using UnityEngine;

public class MyVisibilityGrid : MyComponent<VisibilityGridComponent, VisibilityGridComponentInfo>
{
}
