/*
 * Scene counterpart of one EcEntity; it passes lifecycle calls on to each MyComponent on the same
 * object. MyContainer first calls Bind to attach the entity and let each component fetch its data.
 * It then calls Init, which inits each component, raises OnInit and, for new entities only, runs
 * them. On removal the container calls OnFadeOut, then OnBeforeRemove and OnRemove.
 */
using UnityEngine;
using Common;

public class MyEntity : MonoBehaviour, ITouchable
{
    /// <summary>
    /// Seconds MyContainer waits after OnFadeOut before removing this entity.
    /// </summary>
    public float myFadeOutTime;
    public GameObject myFadeOutPlayable;

    public MyContainer myContainer;

    public Common.EcEntity Entity;

    MyTransform _Transform;
    MyGridTransform _GridTransform;

    MyComponent[] _Components;

    public event System.Action<bool> OnInit;

    public event System.Action<MyEntity> OnRemoveEvent;

    public bool myInited
    {
        get;
        set;
    }

    public bool myNewEntity
    {
        get;
        set;
    }

    public MyTransform myTransform
    {
        get
        {
            if (_Transform == null)
            {
                _Transform = GetComponent<MyTransform>();
            }
            return _Transform;
        }
    }

    public MyGridTransform myGridTransform
    {
        get
        {
            if (_GridTransform == null)
            {
                _GridTransform = GetComponent<MyGridTransform>();
            }
            return _GridTransform;
        }
    }

    public int Id
    {
        get
        {
            return Entity.Id;
        }
    }

    public int ClassId
    {
        get
        {
            return Entity.ClassId;
        }
    }

    public MyComponent[] Components
    {
        get
        {
            if(_Components == null)
            {
                // Cached on first use, so MyComponents added after that are not in the array.
                _Components = GetComponents<MyComponent>();
            }
            return _Components;
        }
    }

    //绑定ec组件
    public void Bind(MyContainer container, EcEntity entity, bool newEntity)
    {
        myContainer = container;
        Entity = entity;
        myNewEntity = newEntity;

        // Every component is bound here, before Init, so that Component fields are already set
        // when InitImpl runs.
        foreach (var comp in Components)
        {
            comp.Bind();
        }
    }

    //在所有的组件都bind之后进行init
    public void Init()
    {
        // Set before the components init; nothing in this class clears it.
        myInited = true;
        foreach (var comp in Components)
        {
            comp.Init(myNewEntity);
        }

        //自定义回调
        if (OnInit != null)
        {
            OnInit(myNewEntity);
        }

        //新创建的节点调用run
        if (myNewEntity)
        {
            Run();
        }
    }

    //init之后只执行一次的逻辑在这里执行
    void Run()
    {
        foreach (var comp in Components)
        {
            comp.Run();
        }
    }

    void OnDestroy()
    {
        myContainer = null;

        // Drops event subscribers so a destroyed entity keeps no references to them.
        OnInit = null;
        OnRemoveEvent = null;
    }

    //移除通知，EcContainer调用
    public void OnBeforeRemove(MySerializable userData)
    {
        foreach (var comp in Components)
        {
            // Each component is guarded on its own, so one exception is logged and the remaining
            // components still get the call.
            try
            {
                comp.OnBeforeRemove(userData);
            }
            catch (System.Exception e)
            {
                LogUtils.Exception(e, string.Format("OnBeforeRemove excep, id:{0} ClassId:{1} compType:{2}", Id, ClassId, comp.GetType()));
            }
        }
    }

    //移除通知，EcContainer调用
    public void OnRemove(MySerializable userData)
    {
        foreach (var comp in Components)
        {
            try
            {
                comp.OnRemove(userData);
            }
            catch (System.Exception e)
            {
                LogUtils.Exception(e, string.Format("OnBeforeRemove excep, id:{0} ClassId:{1} compType:{2}", Id, ClassId, comp.GetType()));
            }
        }

        // Raised with this entity after every component has handled removal.
        if (OnRemoveEvent != null)
        {
            OnRemoveEvent(this);
        }
    }

    //淡出，EcContainer调用
    public void OnFadeOut()
    {
        foreach (var comp in Components)
        {
            try
            {
                comp.OnFadeOut();
            }
            catch (System.Exception e)
            {
                LogUtils.Exception(e, string.Format("OnBeforeRemove excep, id:{0} ClassId:{1} compType:{2}", Id, ClassId, comp.GetType()));
            }
        }

        // When set, the fade-out playable plays on this object during the container's delay before
        // removal.
        if (myFadeOutPlayable != null)
        {
            MyPlayableUtility.PlayPlayable(myFadeOutPlayable, gameObject, gameObject);
        }
    }
}
