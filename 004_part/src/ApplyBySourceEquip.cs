/*
 * Three components that run when their playable initializes. The first looks up an equipment view
 * part on the playable's source object and detaches its first part. It then makes that part's
 * component the playable's apply component, and can spawn a prefab under it that is destroyed
 * again on stop. The other two work on the apply component already assigned: they copy the
 * playable's speed onto its object, and one of them also activates that object first.
 */
using UnityEngine;

public class ApplyBySourceEquip : ApplyOnInit
{
    public Common.PlayerViewPart myViewPart;
    [Tooltip("指定物件将被挂到ApplyObj下面")]
    public GameObject myAttachPrefab;
    GameObject myAttachGo;

    protected override void InitImpl(MyPlayable playable, MyPlayableApplyAttribute applyAttr)
    {
        // The source comes from the MyPlayable found in Awake, not from the playable argument.
        // Returning early leaves myApplyComponent as it was and skips the stop subscription.
        var agent = myPlayable.mySource.GetComponent<MyEquipAgent>();
        if(agent == null)
        {
            return;
        }
        var info = agent.GetViewInfo(myViewPart);
        if(info == null)
        {
            return;
        }
        // Only the first equip part of the view info is used.
        var part  = info.myEquipParts[0];
        part.Detach();
        
        // The apply component is replaced with one found on the part's object, searching the
        // attribute's first type and then its second.
        playable.myApplyComponent = applyAttr.GetApplyComponent(part.gameObject);
        if(playable.myApplyComponent != null && myAttachPrefab != null )
        {
            // The local transform is reset so the spawned object sits exactly at the apply
            // component's origin, whatever the prefab's own transform holds.
            myAttachGo = Instantiate(myAttachPrefab, playable.myApplyComponent.transform);
            myAttachGo.transform.localPosition = Vector3.zero;
            myAttachGo.transform.localRotation = Quaternion.identity;
            myAttachGo.transform.localScale = Vector3.one;

            MyPlayableApplyObj.Init(myAttachGo, playable);
            myAttachGo.SetActive(true);
        }

        // The handler removes itself on the first stop, so it runs once per subscription.
        myPlayable.OnStop += MyPlayable_OnStop;
    }

    private void MyPlayable_OnStop(MyPlayable playable)
    {
        myPlayable.OnStop -= MyPlayable_OnStop;
        if(playable.myApplyComponent != null && myAttachGo != null)
        {
            Destroy(myAttachGo);
        }
    }
}

public class ApplyEnableOnPlay : ApplyOnInit
{
    protected override void InitImpl(MyPlayable playable, MyPlayableApplyAttribute applyAttr)
    {
        playable.myApplyComponent.gameObject.SetActive(true);

        MyPlayableApplyObj.Init(playable.myApplyComponent.gameObject, playable);
    }
}

public class ApplyInitOnPlay : ApplyOnInit
{
    protected override void InitImpl(MyPlayable playable, MyPlayableApplyAttribute applyAttr)
    {
        MyPlayableApplyObj.Init(playable.myApplyComponent.gameObject, playable);
    }
}
