/*
 * An entity is a list of components plus serialized identity fields; lifecycle calls are forwarded
 * to components in list order. Awake, Start, Run, End and Destroy set flags that the container and
 * AddComponent consult. AlreadyRun is serialized, so components run once per entity, and a
 * restored entity only raises OnAfterRun. Component lookups match by assignability and are cached
 * per type until the list changes. Infos are not serialized and must be rebound from the prefab
 * after cloning or loading.
 */
using GFrameCore;
using MessagePack;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace Common
{
    [ExplicitOpcode(101)]
    [MessagePackObject]
    public class EcEntity : MySerializable
    {
        public event Action<EcEntity> OnEntityEnd;
        public event Action<EcEntity> OnEntityDestroy;
        public event Action<EcEntity> OnAfterRun;
        [Key(0)]
        public int ClassId;

        [Key(1)]
        public int Id;
        /// <summary>
        /// Serialized, so an entity that already ran keeps that state across save, load and clone.
        /// </summary>
        [Key(3)]
        public bool AlreadyRun;

        [IgnoreMember]
        public EcContainer Container;

        /// <summary>
        /// Lazy cache of lookup results per requested type; it is reset to null whenever a
        /// component is added.
        /// </summary>
        private Dictionary<Type, List<EcComponent>> TypedComponentDict;

        //以inspector视角为坐标系
        //一个裙子一个炸弹啥的是不带方向的，到了具体entity时再赋上方向

        [Key(2)]
        public List<EcComponent> ComponentList = new List<EcComponent>();
        [IgnoreMember]
        public bool Awaked;
        [IgnoreMember]
        public bool Started;
        /// <summary>
        /// Set even when End is called before Start, which makes the container skip starting the
        /// entity.
        /// </summary>
        [IgnoreMember]
        public bool Ended;
        /// <summary>
        /// Set by the container as soon as the entity leaves EntityDict.
        /// </summary>
        [IgnoreMember]
        public bool Removing;
        private GridTransformComponent _GridTransform;
        [IgnoreMember]
        public GridTransformComponent GridTransform
        {
            get
            {
                if (_GridTransform == null)
                {
                    // Cached once found; while none exists, each access searches again.
                    _GridTransform = GetComponent<GridTransformComponent>();
                }
                return _GridTransform;
            }
        }
        private TransformComponent _Transform;
        [IgnoreMember]
        public TransformComponent Transform
        {
            get
            {
                if (_Transform == null)
                {
                    _Transform = GetComponent<TransformComponent>();
                }
                return _Transform;
            }
        }

        public void BindInfos()
        {
            foreach (var component in ComponentList)
            {
                // Component back-references are restored first, even while ClassId is unset.
                component.Entity = this;

            }
            if (ClassId <= 0)
            {
                //创建过程中
                //创建完成后会Clone一份，走下面逻辑
                return;
            }
            // Each component takes _Info from the prefab's component of the same type; with no
            // prefab, infos are left as they were.
            var prefeb = EntityManager.Instance.GetPrefab(ClassId);
            foreach (var component in ComponentList)
            {

                if (prefeb!=null)
                {
                    component._Info = prefeb.GetComponent(component.GetType())._Info;
                }

            }
        }
        public void BindInfos(EcEntity prefab)
        {
            foreach (var component in ComponentList)
            {
                component.Entity = this;
                // Binds from the given prefab directly, with no ClassId or registry lookup.
                component._Info = prefab.GetComponent(component.GetType())._Info;
            }
        }
        public virtual void Awake()
        {
            Awaked = true;
            //顺序会变，因为不同实体创建过程不一样
            foreach (var component in ComponentList)
            {
                component._Awake();
            }
        }
        //可以认为所有组件都已经被创建
        public virtual void Start()
        {
            // Started decides whether End later reaches the components.
            Started = true;
            foreach (var component in ComponentList)
            {
                component._Start();
            }
        }

        public virtual void Run()
        {
            // Second and later calls only raise OnAfterRun; components run once per entity
            // lifetime, including restored entities.
            if (AlreadyRun == true)
            {
                try
                {
                    if (OnAfterRun != null)
                    {
                        OnAfterRun(this);
                    }
                }
                catch (Exception ex)
                {
                    LogUtils.Exception(ex, string.Format("OnAfterRun exception, id:{0} classId:{1}", Id, ClassId));
                }
                return;
            }
            AlreadyRun = true;
            foreach (var component in ComponentList)
            {
                component._Run();
            }
            try
            {
                if (OnAfterRun != null)
                {
                    OnAfterRun(this);
                }
            }
            catch (Exception ex)
            {
                LogUtils.Exception(ex, string.Format("OnAfterRun exception, id:{0} classId:{1}", Id, ClassId));
            }
        }

        /// <summary>
        /// 一些外部工作都需要于destroy之前
        /// 比如高速行驶的炮弹，直接炸掉，无需逐帧检查地图
        /// 做法是组件的end会延迟转换为destroy的item触发
        /// </summary>
        public virtual void End(MySerializable userData)
        {
            // Ended is set before the Started check, so even an unstarted entity is marked ended.
            Ended = true;
            if (Started == false)
            {
                return;
            }

            foreach (var component in ComponentList)
            {
                // Each _End itself skips components that never started.
                component._End(userData);
            }
            try
            {
                if (OnEntityEnd != null)
                {
                    OnEntityEnd(this);
                }
            }
            catch (Exception e)
            {
                LogUtils.Exception(e, "OnEntityEnd error:");
            }

        }

        /// <summary>
        /// 做一些destroy后才能做的工作
        /// 比如清除一些字典中的对象，无需处理Container.EntityDict
        /// </summary>
        public virtual void Destroy()
        {
            // An entity that never awoke has nothing to destroy.
            if (Awaked == false)
            {
                return;
            }

            foreach (var component in ComponentList)
            {
                component._Destroy();
            }
            try
            {
                if (OnEntityDestroy != null)
                {
                    OnEntityDestroy(this);
                }
            }
            catch (Exception e)
            {
                LogUtils.Exception(e, "OnEntityEnd error:");
            }

        }

        public void AddComponent(EcComponent component)
        {
            ComponentList.Add(component);
            // Invalidates the lookup cache so the new component can be found.
            TypedComponentDict = null;
            component.Entity = this;
            //创建已经展开
            if (Awaked)
            {
                component._Awake();
            }
            if (Started)
            {
                component._Start();
                component._Run();
            }
        }

        public T GetComponent<T>()
        {
            var type = typeof(T);
            // Returns the first component assignable to T in list order, or null when none
            // matches.
            return (T)(object)GetComponent(type);
        }
        public EcComponent GetComponent(Type type)
        {
            var list = _GetComponents(type);
            if (list.Count <= 0)
                return null;
            return list[0];
        }
        public EcComponent[] GetComponents<T>()
        {
            var type = typeof(T);
            return GetComponents(type);
        }
        public EcComponent[] GetComponents(Type type)
        {
            // Each call returns a new array, so changing it leaves the cache intact.
            return _GetComponents(type).ToArray();
        }

        private List<EcComponent> _GetComponents(Type type)
        {
            if (TypedComponentDict == null)
            {
                TypedComponentDict = new Dictionary<Type, List<EcComponent>>();
            }
            List<EcComponent> list;
            // The first lookup for a type scans all components, subclasses included, and stores
            // the matches; empty results are cached too.
            if (TypedComponentDict.TryGetValue(type, out list) == false)
            {
                list = new List<EcComponent>();
                TypedComponentDict.Add(type, list);
                foreach (var c in ComponentList)
                {
                    //不一定是不同类型，subclass也可以
                    if (type.IsInstanceOfType(c))
                    {
                        list.Add(c);
                    }
                }
            }
            return list;

        }

        public EcEntity CloneEntity()
        {
            // BindInfos gives the copy its component Entity links and the prefab infos for its
            // ClassId.
            var result = Clone() as EcEntity;
            result.BindInfos();
            return result;
        }


        public override ushort GetOpCode()
        {
            return 101;
        }
    }

}
