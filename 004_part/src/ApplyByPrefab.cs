/*
 * Instantiates myPrefab, takes the playable's apply component from the copy via the attribute,
 * then sets that object up for the playable.
 */
using UnityEngine;

public class ApplyByPrefab : ApplyOnInit
{
    public GameObject myPrefab;
    protected override void InitImpl(MyPlayable playable, MyPlayableApplyAttribute applyAttr)
    {
        var obj = GameObject.Instantiate(myPrefab);
        playable.myApplyComponent = applyAttr.GetApplyComponent(obj);
        MyPlayableApplyObj.Init(playable.myApplyComponent.gameObject, playable);
    }
}
