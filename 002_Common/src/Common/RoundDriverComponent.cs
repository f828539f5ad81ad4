/*
 * Turn-order driver that keeps a round counter and a list of RoundRuntimeData entries sorted by
 * NextTime, so the head comes next. InsertData places an entry in time order and links it to the
 * entity's RoundComponent. RemoveData and FindData locate entries by entity id. Awake relinks
 * RoundComponent on entries restored from data. OnDataInsert, OnDataRemove and OnRoundUpdate let
 * other code follow these changes.
 */
using System.Collections.Generic;
using GFrameCore;
using MessagePack;
using Newtonsoft.Json;
using UnityEngine;
using System;

namespace Common
{
    [MessagePackObject(false)]
    [JsonObject()]
    public class RoundRuntimeData : MySerializable
    {
        [Key(0)]
        public int EntityId;

        [Key(1)]
        public float PreTime;

        [Key(2)]
        public float NextTime;

        /// <summary>
        /// Not serialized, so it is null on entries read from data until Awake or InsertData fills
        /// it.
        /// </summary>
        [IgnoreMember]
        [JsonIgnore]
        public RoundComponent RoundComponent;

        public override ushort GetOpCode()
        {
            return 4498;
        }
    }

    [MessagePackObject(false)]
    public class RoundDriverComponent : GameLogicComponent
    {
        public event System.Action<RoundRuntimeData> OnDataInsert;
        public event System.Action<int> OnDataRemove;
        public event System.Action OnRoundUpdate;

        /// <summary>
        /// Ordered by ascending NextTime; the order holds only if entries are added through
        /// InsertData.
        /// </summary>
        [Key(0)]
        public LinkedList<RoundRuntimeData> DataList = new LinkedList<RoundRuntimeData>();

        private int _Round;
        [Key(1)]
        public int Round
        {
            get => _Round;
            set
            {
                // OnRoundUpdate fires only when the value actually changes.
                if (value == _Round)
                    return;

                _Round = value;
                if (OnRoundUpdate != null)
                    OnRoundUpdate();
            }
        }

        [IgnoreMember]
        public RoundRuntimeData CurData
        {
            get
            {
                // Returns the head of the list, the entry with the smallest NextTime, or null when
                // the list is empty.
                if (DataList.First != null)
                {
                    return DataList.First.Value;
                }

                return null;
            }
        }

        [IgnoreMember]
        public float CurTime
        {
            get
            {
                // Returns 0 before the first round and when no entries exist; otherwise returns
                // the head's NextTime.
                if (Round == 0)
                    return 0;

                if (CurData == null)
                    return 0;
                else
                {
                    return CurData.NextTime;
                }
            }
        }

        public override void Awake()
        {
            base.Awake();

            foreach (var data in DataList)
            {
                var ent = Container.GetEntity(data.EntityId);
                // A missing entity is logged, and its entry stays in the list with a null
                // RoundComponent.
                if (ent == null)
                {
                    LogUtils.Error($"entity in roundDriver not exist:{data.EntityId}");
                    continue;
                }

                data.RoundComponent = ent.GetComponent<RoundComponent>();
            }
        }

        public void InsertData(RoundRuntimeData data)
        {
            data.RoundComponent = Container.GetEntity(data.EntityId).GetComponent<RoundComponent>();

            bool add = false;
            for (var node = DataList.First; node != null; node = node.Next)
            {
                // The strict comparison puts a new entry after existing ones with equal time:
                // inserting 3 into 1, 3, 3, 5 places it between the second 3 and the 5.
                if (node.Value.NextTime > data.NextTime)
                {
                    DataList.AddBefore(node, data);
                    add = true;
                    break;
                }
            }

            // Reached when no later entry exists, including the empty-list case, so the entry goes
            // at the end.
            if (!add)
            {
                DataList.AddLast(data);
            }

            if (OnDataInsert != null)
            {
                OnDataInsert(data);
            }
        }

        public void RemoveData(int entityId)
        {
            for (var node = DataList.First; node != null; node = node.Next)
            {
                // Only the first entry with this id is removed.
                if (node.Value.EntityId == entityId)
                {
                    DataList.Remove(node);
                    break;
                }
            }

            // OnDataRemove fires even when no entry matched.
            if (OnDataRemove != null)
            {
                OnDataRemove(entityId);
            }
        }

        public RoundRuntimeData FindData(int entityId)
        {
            // Linear scan that returns the first match, or null when none matches.
            for (var node = DataList.First; node != null; node = node.Next)
            {
                if (node.Value.EntityId == entityId)
                {
                    return node.Value;
                }
            }

            return null;
        }

        public override ushort GetOpCode()
        {
            return 51265;
        }
    }
}
