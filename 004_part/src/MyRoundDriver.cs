/*
 * Relays the component's OnRoundUpdate to the public OnRoundUpdate delegate, subscribing in
 * InitImpl and unsubscribing in OnDestroy.
 */
using System;
using UnityEngine;
using Common;

public class MyRoundDriver : MyComponent<RoundDriverComponent>
{
    /// <summary>
    /// This is a plain delegate field, so assigning with = replaces any earlier listener.
    /// </summary>
    public Action OnRoundUpdate;
    protected override void InitImpl(bool newEntity)
    {
        Component.OnRoundUpdate += Component_OnRoundUpdate;
    }

    protected override void OnDestroy() 
    {
        base.OnDestroy();
        if(Component != null)
        {
            Component.OnRoundUpdate -= Component_OnRoundUpdate;
        }
    }

    private void Component_OnRoundUpdate()
    {
        OnRoundUpdate?.Invoke();
    }
}
