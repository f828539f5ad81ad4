/*
 * Owns the entities keyed by id and drives their lifecycle and events. Before Start, adding and
 * removing only change EntityDict; Start then awakes every entity, and afterwards starts and runs
 * those still alive. Once started, AddEntity runs add, awake, start and run immediately, and
 * removal runs end and then destroy. Listener exceptions are logged rather than propagated. Entity
 * 1 is the root entity, and RunModifaction notifies listeners before applying a modification.
 */
using MessagePack;
using System;
using System.Collections.Generic;

namespace Common
{
    [MessagePackObject]
    public class EcContainer : MySerializable
    {
        public delegate void EntityDel(EcEntity entity);
        public delegate void EntityRemoveDel(EcEntity entity, MySerializable userData);
        public delegate void EntityStartDel(EcEntity entity, bool newEntity);

        public event EntityDel OnEntityAdd;
        public event EntityRemoveDel OnEntityRemove;
        public event EntityStartDel OnEntityStart;
        public event EntityDel OnEntityDestroy;
        public event Action<EcModifaction> OnModifactionRun;

        [IgnoreMember]
        public ContainerInfo Info;

        [Key(0)]
        public int ClassId;
        [Key(1)]
        public long Id;

        [IgnoreMember]
        public Dictionary<int, EcEntity> EntityDict = new Dictionary<int, EcEntity>();

        private bool Started;
        private EcEntity _RootEntity;
        [IgnoreMember]
        public EcEntity RootEntity
        {
            get
            {
                if (_RootEntity == null)
                {
                    // Cached after the first non-null lookup; while entity 1 is absent, each
                    // access looks it up again.
                    _RootEntity = GetEntity(1);
                }
                return _RootEntity;
            }
        }
        public virtual void Start()
        {
            Started = true;
            //awake自动增加
            var dict = new Dictionary<int, EcEntity>(EntityDict);
            foreach (var pair in dict)
            {
                pair.Value.Awake();
            }
            foreach (var pair in dict)
            {
                //awake过程中，已经移除的，不执行start
                if (pair.Value.Ended == true)
                {

                    continue;
                }
                pair.Value.Start();
                // Start and Run happen together per entity, so one entity's Run can come before a
                // later entity's Start.
                pair.Value.Run();
                try
                {
                    if (OnEntityStart != null)
                    {
                        // newEntity is always false for entities present at Start.
                        OnEntityStart(pair.Value, false);
                    }
                }
                catch (Exception e)
                {
                    LogUtils.Exception(e, "OnEntityStart error:");
                }

            }

        }

        public void BindInfos()
        {
            // Binds the container info by ClassId, then each entity rebinds its component infos;
            // infos are not serialized, so this is needed after loading.
            Info = ContainerManager.Instance.GetInfo(ClassId);
            foreach (var pair in EntityDict)
            {
                pair.Value.BindInfos();
            }
        }

        public bool AddEntity(EcEntity entity)
        {
            if (entity.Ended == true)
            {
                LogUtils.Error(string.Format("Entity remove before add, id:{0} classId:{1}", entity.Id, entity.ClassId));
                return false;
            }
            // Dictionary.Add throws on a duplicate id before Container is assigned.
            EntityDict.Add(entity.Id, entity);
            entity.Container = this;
            // Before Start the entity is only registered; Start will awake and run it later.
            if (Started == false)
            {
                return true;
            }
            try
            {
                if (OnEntityAdd != null)
                {
                    OnEntityAdd(entity);
                }
            }
            catch (Exception e)
            {
                LogUtils.Exception(e, "OnEntityAdd error:");
            }

            entity.Awake();
            if (entity.Ended == true)
            {
                LogUtils.Warn(string.Format("entity end while awake, classId:{0} id:{1}", entity.ClassId, entity.Id));
                return false;
            }
            // Captured before Run sets AlreadyRun, so an entity restored with AlreadyRun true
            // reports false.
            var newEntity = entity.AlreadyRun == false;

            entity.Start();
            entity.Run();
            // An entity that ended during start or run returns false and gets no OnEntityStart.
            if (entity.Ended == true)
            {
                return false;
            }
            try
            {
                if (OnEntityStart != null)
                {
                    OnEntityStart(entity, newEntity);
                }
            }
            catch (Exception e)
            {
                LogUtils.Exception(e, "OnEntityStart error:");
            }

            return true;
        }
        /// <summary>
        /// Both overloads remove immediately and pass no userData.
        /// </summary>
        public void RemoveEntity(int id)
        {
            RemoveEntityImmediate(id);
        }

        public void RemoveEntity(EcEntity entity)
        {
            RemoveEntityImmediate(entity);
        }

        public void RemoveEntityImmediate(int id, MySerializable userData = null)
        {
            var entity = GetEntity(id);
            if (entity == null)
            {
                return;
            }
            RemoveEntityImmediate(entity, userData);
        }

        /// <summary>
        /// 外部调用的，物理删除
        /// 内部ecomponent调用，逻辑删除
        /// </summary>

        public void RemoveEntityImmediate(EcEntity entity, MySerializable userData = null)
        {

            // An unknown or already removed id is logged and ignored, so this path runs End and
            // Destroy at most once per entity.
            if (EntityDict.Remove(entity.Id) == false)
            {
                LogUtils.Error("RemoveEntity duplicate or before add:" + entity.Id + " classId:" + entity.ClassId);
                return;

            }

            entity.Removing = true;
            // Before Start, removal raises no events and runs neither End nor Destroy.
            if (Started == false)
            {
                return;
            }
            try
            {
                if (OnEntityRemove != null)
                {
                    OnEntityRemove(entity, userData);
                }
            }
            catch (Exception e)
            {
                LogUtils.Exception(e, "OnEntityRemove error:");
            }

            // End reaches components only if the entity started, and Destroy only if it awoke.
            entity.End(userData);
            entity.Destroy();
            try
            {
                if (OnEntityDestroy != null)
                {
                    OnEntityDestroy(entity);
                }
            }
            catch (Exception e)
            {
                LogUtils.Exception(e, "OnEntityDestroy error:");
            }

        }

        //不能以GetComponent的形式获得，entity可能还没有
        public EcEntity GetEntity(int id)
        {
            EcEntity entity;
            // Returns null for an unknown id.
            EntityDict.TryGetValue(id, out entity);
            return entity;
        }

        public void RunModifaction(EcModifaction modifaction)
        {


            //modifaction才会触发view

            if (OnModifactionRun != null)
            {
                // Listeners see the modification before it is applied; a missing target entity is
                // logged inside Run.
                OnModifactionRun(modifaction);
            }
            modifaction.Run(this);
        }


        public override ushort GetOpCode()
        {
            return 47592;
        }

    }
}
