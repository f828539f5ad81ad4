/*
 * Finds the sibling MyPlayable during Awake and reads the MyPlayableApplyAttribute declared on its
 * concrete class. With that attribute it calls InitImpl right away if the playable is already
 * initialized, or else when the playable raises OnInit. Subclasses put their setup in InitImpl.
 */
using UnityEngine;

public class ApplyOnInit : MonoBehaviour
{
    public MyPlayable myPlayable { get; set; }
    private void Awake()
    {
        myPlayable = GetComponent<MyPlayable>();
        // Passing false reads only attributes on the playable's own class. With none, InitImpl is
        // never called.
        var attrs = myPlayable.GetType().GetCustomAttributes(typeof(MyPlayableApplyAttribute), false);
        if(attrs==null || attrs.Length==0)
        {
            return;
        }
        var attr = attrs[0] as MyPlayableApplyAttribute;
        if(myPlayable.myInited)
        {
            Init(myPlayable, attr);
        }
        else
        {
            myPlayable.OnInit += (MyPlayable playable) => { Init(playable, attr); };
        }
    }
    void Init(MyPlayable playable, MyPlayableApplyAttribute applyAttr)
    {
        InitImpl(playable, applyAttr);
       
    }

    protected virtual void InitImpl(MyPlayable playable,MyPlayableApplyAttribute applyAttr)
    {

    }

}
