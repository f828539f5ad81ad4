/*
 * Subscribes to the sibling playable's OnStop and OnFadeOut events in Awake and forwards them to
 * virtual handlers. One subclass fades out and then destroys the apply component's object, and
 * another reattaches the equip part that ApplyBySourceEquip detached.
 */
using UnityEngine;

public class ApplyOnStop : MonoBehaviour
{
    public MyPlayable myPlayable { get; set; }
    void Awake()
    {
        myPlayable = GetComponent<MyPlayable>();
        myPlayable.OnStop += HandleOnStop;
        myPlayable.OnFadeOut += HandleOnFadeOut;
    }

    protected virtual void HandleOnFadeOut(MyPlayable playable, float duration)
    {
       
    }

    protected virtual void HandleOnStop(MyPlayable obj)
    {
        
    }
}

public class ApplyOnStopDestroy : ApplyOnStop
{
    protected override void HandleOnFadeOut(MyPlayable playable, float duration)
    {
        // The duration is the playable's myFadeOutDuration, passed in by OnFadeOut.
        MyEffectFadeOut.EffectFadeOut(playable.myApplyComponent.gameObject, duration);
    }

    protected override void HandleOnStop(MyPlayable obj)
    {
        Destroy(myPlayable.myApplyComponent.gameObject);
    }
}

public class ApplyOnStopEquipAttach : ApplyOnStop
{
    protected override void HandleOnStop(MyPlayable playable)
    {
        // This reverses the Detach done by ApplyBySourceEquip, using the same component it made
        // the apply component.
        myPlayable.myApplyComponent.GetComponent<EquipPart>().Attach();
    }
}
