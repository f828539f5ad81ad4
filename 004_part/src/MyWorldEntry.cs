/*
 * If the entry is already active at init, it plays the looping playable. Otherwise it waits for
 * the activation event and then plays the activation playable.
 */
using Common;
using UnityEngine;

public class MyWorldEntry : MyComponent<WorldEntryComponent>
{
    public GameObject myActivePlayable;
    public GameObject myActiveLoopPlayable;

    protected override void InitImpl(bool newEntity)
    {
        base.InitImpl(newEntity);

        if (Component.Active)
        {
            MyPlayableUtility.PlayPlayable(myActiveLoopPlayable, gameObject, gameObject);
        }
        else
        {
            // Subscribed only while inactive; OnDestroy still removes the handler, and removing a
            // handler that was never added does nothing.
            Component.OnActived += Component_OnActived;
        }
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        if (Component != null)
        {
            Component.OnActived -= Component_OnActived;
        }
    }

    void Component_OnActived(WorldEntryComponent comp)
    {
        MyPlayableUtility.PlayPlayable(myActivePlayable, gameObject, gameObject);
    }
}
