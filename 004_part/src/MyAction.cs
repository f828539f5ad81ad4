/*
 * Plays an effect on the entity an action applies to, at Start and again with an end effect when
 * the component is removed. OnDestroy stops whichever effects were started. myApplyEntity looks
 * the entity up in the container by ApplyId on every access.
 */
using Common;
using UnityEngine;

public class MyAction : MyComponent<Common.ActionComponent, ActionComponentInfo>
{
    public GameObject myEffect;
    public GameObject myEndEffect;
    MyPlayable myPlayable;
    MyPlayable myEndPlayable;
    public MyEntity myApplyEntity { get { return myContainer.GetEntity(Component.ApplyId); } }

    void Start()
    {
        if (myEffect != null)
        {
            myPlayable = MyPlayableUtility.PlayPlayable(myEffect, myApplyEntity.gameObject, myApplyEntity.gameObject);
        }
    }

    public override void OnRemove(MySerializable userData)
    {
        if (myEndEffect != null)
        {
            myEndPlayable = MyPlayableUtility.PlayPlayable(myEndEffect, myApplyEntity.gameObject, myApplyEntity.gameObject);
        }
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        // Each effect is stopped only if it was actually started, since either effect object may
        // be unassigned.
        if (myPlayable != null)
        {
            myPlayable.Stop(false);
        }

        if (myEndPlayable != null)
        {
            myEndPlayable.Stop(false);
        }
    }
}
