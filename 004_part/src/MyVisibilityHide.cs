/*
 * Scene binding for VisibilityHideComponent, adding nothing beyond MyComponent.
 */
using UnityEngine;
using Common;

public class MyVisibilityHide : MyComponent<VisibilityHideComponent>
{
}
