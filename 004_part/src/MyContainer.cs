/*
 * Builds and tracks the scene objects for an EcContainer's entities, keyed by entity id. Init
 * creates a MyEntity for each entity already present, initializes the root before the rest, and
 * then raises OnEntityAdd for each. After that, the container's start and remove events add
 * entities one at a time or remove them after a fade-out delay. Removal runs OnBeforeRemove, drops
 * the dictionary entry, runs OnRemove, destroys the object and then raises OnEntityRemove with the
 * id.
 */
using UnityEngine;
using System.Collections;
using Common;
using System.Collections.Generic;

public class MyContainer : MonoBehaviour
{
    public Common.EcContainer Container;
    public Transform myEntitySlot;

    public MyEntity myRootEntity;

    public delegate void EntityDel(MyEntity entity);
    public event EntityDel OnEntityAdd;
    public delegate void EntityIdDel(int id);
    public event EntityIdDel OnEntityRemove;

    public long Id
    {
        get
        {
            return Container.Id;
        }
    }

    public int ClassId
    {
        get
        {
            return Container.ClassId;
        }
    }

    public ContainerInfo Info
    {
        get
        {
            return Container.Info;
        }
    }

    public Dictionary<int, MyEntity> myEntityDict = new Dictionary<int, MyEntity>();

    public void Init(EcContainer container)
    {
        Container = container;
        // These handlers are removed in OnDestroy, so the container's events no longer reach this
        // object afterwards.
        Container.OnEntityStart += Container_OnEntityStart;
        Container.OnEntityRemove += Container_OnEntityRemove;
        foreach (var i in Container.EntityDict)
        {
            // Entities that already exist are created with newEntity false, so their Run step is
            // skipped.
            CreateMyEntity(i.Value, false);
        }

        // The root entity has to be in EntityDict, since GetEntity returns null for an unknown id.
        myRootEntity = GetEntity(Container.RootEntity.Id);
        myRootEntity.Init();
        //需要根节点树初始化之后再初始化其他节点
        foreach(var i in myEntityDict)
        {
            if(i.Key != myRootEntity.Id)
            {
                i.Value.Init();
            }
        }

        //回调初始化完成
        foreach (var i in myEntityDict)
        {
            // The guard is per entity: a failing listener is logged and the next entity still gets
            // its callback.
            try
            {
                if (OnEntityAdd != null)
                {
                    OnEntityAdd(i.Value);
                }
            }
            catch (System.Exception e)
            {
                LogUtils.Exception(e, string.Format("OnEntityAdd exception, classId:{0} id:{1}", i.Value.ClassId, i.Value.Id));
            }
        }
    }

    void OnDestroy()
    {
        if (Container != null)
        {
            Container.OnEntityStart -= Container_OnEntityStart;
            Container.OnEntityRemove -= Container_OnEntityRemove;
        }
        myEntityDict.Clear();
        myRootEntity = null;

        // Clears subscribers so they are neither called nor kept referenced after destruction.
        OnEntityAdd = null;
        OnEntityRemove = null;
    }

    void Container_OnEntityRemove(EcEntity entity, MySerializable userData)
    {
        MyEntity myEntity = GetEntity(entity.Id);
        if(myEntity == null)
        {
            return;
        }
        // Uses the entity's own fade-out time as the delay; unknown ids are ignored.
        RemoveEntity(myEntity, myEntity.myFadeOutTime, userData);
    }

    public Coroutine RemoveEntity(MyEntity ent, float fadeoutTime, MySerializable userData)
    {
        return StartCoroutine(DelayRemoveEntity(ent, fadeoutTime, userData));
    }

    IEnumerator DelayRemoveEntity(MyEntity ent, float fadeoutTime, MySerializable userData)
    {
        ent.OnFadeOut();

        // Even with a fade-out time of 0, the removal waits until at least the next frame.
        yield return new WaitForSeconds(fadeoutTime);

        RemoveEntity(ent, userData);
    }

    public void RemoveEntity(MyEntity ent, MySerializable userData)
    {
        // The order matters. OnBeforeRemove still sees the entity in myEntityDict, OnRemove runs
        // after it is gone, and listeners get only the id because the object is being destroyed.
        ent.OnBeforeRemove(userData);
        myEntityDict.Remove(ent.Id);
        ent.OnRemove(userData);
        Destroy(ent.gameObject);

        if (OnEntityRemove != null)
        {
            OnEntityRemove(ent.Id);
        }
    }

    void Container_OnEntityStart(EcEntity entity, bool newEntity)
    {
        LogUtils.Warn(string.Format("Container_OnEntityAdd id:{0} classId:{1}", entity.Id, entity.ClassId));

        MyEntity myEntity = CreateMyEntity(entity, newEntity);
        // The flag comes from the event, so a new entity's Init also calls Run.
        myEntity.Init();

        //回调初始化完成
        try
        {
            if (OnEntityAdd != null)
            {
                OnEntityAdd(myEntity);
            }
        }
        catch(System.Exception e)
        {
            LogUtils.Exception(e, string.Format("OnEntityAdd exception, classId:{0} id:{1}", entity.ClassId, entity.Id));
        }
    }

    public MyEntity CreateMyEntity(EcEntity entity, bool newEntity)
    {
        MyEntity myEntity;
        // A positive class id loads a prefab by id. Any other id gets an empty object named from
        // the id and class id, with one scene component added for each data component that has a
        // registered scene type.
        if (entity.ClassId > 0)
        {
            myEntity = ResourceManager.Instance.LoadEntity(entity.ClassId, myEntitySlot).GetComponent<MyEntity>();
        }
        else
        {
            GameObject go = new GameObject(string.Format("entity_{0}_{1}", entity.Id, entity.ClassId));
            go.transform.SetParent(myEntitySlot);
            myEntity = go.AddComponent<MyEntity>();
            //聚合根节点上挂的组件
            foreach(var comp in entity.ComponentList)
            {
                System.Type myCompType = MyComponentTypeManager.Instance.GetMyComponentType(comp.GetType());
                if(myCompType == null)
                {
                    continue;
                }

                go.AddComponent(myCompType);
            }
        }

        myEntity.Bind(this, entity, newEntity);
        // Dictionary.Add throws on a duplicate id, so each entity can be created only once per
        // container.
        myEntityDict.Add(entity.Id, myEntity);

        return myEntity;
    }

    public MyEntity GetEntity(int id)
    {
        MyEntity entity;
        // Returns null for an unknown id.
        myEntityDict.TryGetValue(id, out entity);
        return entity;
    }
}
