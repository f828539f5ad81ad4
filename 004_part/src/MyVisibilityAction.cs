/*
 * Scene binding for VisibilityActionComponent, adding nothing beyond MyComponent.
 */
using Common;

public class MyVisibilityAction : MyComponent<VisibilityActionComponent>
{
}
