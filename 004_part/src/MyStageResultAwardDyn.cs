/*
 * Shows the award item for the component's ItemId. On touch, when auto-touch is enabled, it plays
 * the touch playable and sends a stage-touch request for this entity in the current map.
 */
using UnityEngine;
using Common;

public class MyStageResultAwardDyn : MyComponent<StageResultAwardDynComponent>
{
    public WorldAwardItem myAwardItem;
    public bool myAutoTouch = false;
    public GameObject myTouchPlayable;

    void Start()
    {
        myAwardItem.Init(Component.ItemId);
    }

    void OnTouch(MyEntity entity)
    {
        if (!myAutoTouch)
        { return; }

        MyPlayableUtility.PlayPlayable(myTouchPlayable, gameObject, entity.gameObject);
        OperPlayerStageTouch.DoOperation(MapRoot.Instance.myContainer.Id, myEntity.Id, 0);
    }
}
