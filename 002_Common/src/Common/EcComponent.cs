/*
 * Base types for components. EcComponentInfo is shared configuration; EcComponent holds
 * per-instance data and lifecycle hooks; EcComponent<T> exposes the info as its concrete type. The
 * owning entity drives the wrappers _Awake, _Start, _Run, _End and _Destroy. These check the
 * lifecycle flags and catch and log exceptions from the virtual hooks, so one failing component
 * doesn't stop its siblings. Container, GridTransform and Transform all forward through Entity, so
 * Entity must be bound first.
 */
using MessagePack;
using Newtonsoft.Json;
using System;

namespace Common
{
    public class EcComponentInfo
    {
        public virtual void Init()
        {
        }
    }

    //防止水平访问时类型混乱
    [MessagePackObject]
    public class EcComponent<T> : EcComponent where T : EcComponentInfo
    {
        private T _TypedInfo;
        [IgnoreMember]
        [JsonIgnore]
        public T Info
        {
            get
            {
                // The cast runs once and is cached. If _Info is not a T, the cast yields null and
                // is retried on every access; once a T is cached, later changes to _Info are not
                // reflected.
                if (_TypedInfo == null)
                {
                    _TypedInfo = _Info as T;
                }
                return _TypedInfo;
            }
        }
    }

    /// <summary>
    /// 派生类带有数据
    /// Ec前缀，防止和内置Component冲突
    /// </summary>
    [MessagePackObject]
    [JsonObject(MemberSerialization.OptOut)]
    public class EcComponent : MySerializable
    {
        public event Action<EcComponent> OnDirty;

        /// <summary>
        /// 每个Component到其逻辑上都是同一份，取决于EntityManager
        /// </summary>
        [IgnoreMember]
        [JsonIgnore]
        public EcComponentInfo _Info { get; set; }

        [IgnoreMember]
        [JsonIgnore]
        protected bool Started { get; set; }
        [IgnoreMember]
        [JsonIgnore]
        public bool Awaked { get; set; }
        [IgnoreMember]
        [JsonIgnore]
        public bool Ended { get; set; }

        /// <summary>
        /// Entity坏的情况下保存所属关系，方便其他流程，诸如dispatch，行为判断等
        /// </summary>
        [IgnoreMember]
        [JsonIgnore]
        public EcEntity Entity { get; set; }
        [IgnoreMember]
        [JsonIgnore]
        public EcContainer Container
        {
            get
            {
                return Entity.Container;
            }
        }
        [IgnoreMember]
        [JsonIgnore]
        public GridTransformComponent GridTransform
        {
            get
            {
                return Entity.GridTransform;
            }
        }
        [IgnoreMember]
        [JsonIgnore]
        public TransformComponent Transform
        {
            get
            {
                return Entity.Transform;
            }
        }

        public void _Awake()
        {
            // Awaked is set even for an ended component, so _Destroy still runs for it.
            Awaked = true;
            if (Ended == true)
            {
                return;
            }
            try
            {
                Awake();
            }
            catch (Exception ex)
            {
                LogUtils.Exception(ex, "Component awake exception:");
            }

        }
        public virtual void Awake()
        {
        }

        public void _Start()
        {
            if (Ended == true)
            {
                return;
            }
            if (Awaked == false)
            {
                return;
            }
            // Started is what lets _End call End, so a component that never started gets no End.
            Started = true;
            //引擎层考虑执行顺序
            try
            {
                Start();
            }
            catch (Exception ex)
            {
                LogUtils.Exception(ex, "Component start exception:");
            }
        }
        public virtual void Start()
        {
        }

        public void _Run()
        {
            if (Ended == true)
            {
                return;
            }
            if (Awaked == false)
            {
                return;
            }
            // Run needs only Awake and not ended; it does not check Started.
            try
            {
                Run();
            }
            catch (Exception ex)
            {
                LogUtils.Exception(ex, "Component run exception:");
            }
        }
        public virtual void Run()
        {
        }

        public void _End(MySerializable userData)
        {
            // Ended is set first, so any later _Start or _Run call does nothing.
            Ended = true;
            //创建无需销毁
            if (Started == false)
            {
                return;
            }
            try
            {
                End(userData);
            }
            catch (Exception ex)
            {
                LogUtils.Exception(ex, "Component start exception:");
            }
        }
        /// <summary>
        /// 引擎层自动调用
        /// 不要直接写逻辑层，destroy用来处理资源
        /// 逻辑层应当用entity的onEntityEnd
        /// </summary>
        public virtual void End(MySerializable userData)
        {
        }

        public void _Destroy()
        {
            // Destroy depends only on Awaked, so an awakened component that never started gets
            // Destroy without End.
            if (Awaked == false)
            {
                return;
            }
            try
            {
                Destroy();
            }
            catch (Exception ex)
            {
                LogUtils.Exception(ex, "Component destroy exception:");
            }
        }
        public virtual void Destroy()
        {

        }

        public T GetComponent<T>()
        {
            return Entity.GetComponent<T>();
        }

        public EcComponent GetComponent(Type type)
        {
            return Entity.GetComponent(type);
        }

        public EcComponent[] GetComponents<T>()
        {
            return Entity.GetComponents<T>();
        }
        public EcComponent[] GetComponents(Type type)
        {
            return Entity.GetComponents(type);
        }

        protected void Dirty()
        {
            if (OnDirty != null)
            {
                OnDirty(this);
            }
        }

        public EcComponent CloneComonent()
        {
            // After cloning, _Info is assigned by reference, so the clone and the source share one
            // configuration.
            var result = Clone() as EcComponent;
            result._Info = _Info;
            return result;
        }


        public override ushort GetOpCode()
        {
            return 26154;
        }
    }

}
