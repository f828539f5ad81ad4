/*
 * Forwards action-type queries to the underlying ActionAgentComponent.
 */
using Common;
using UnityEngine;


public class MyActionAgent: MyComponent<ActionAgentComponent>
{
    public bool HasActionType(ActionType actionType)
    {
        return Component.HasActionType(actionType);
    }

    public int FindAction(ActionType actionType)
    {
        return Component.FindAction(actionType);
    }
}
