/*
 * Records passive skill parameters keyed by status class id. Equipping stores or replaces an
 * entry, raises OnPassiveStatusUpdated with that id and marks the component dirty. BattleComponent
 * is looked up lazily and cached.
 */
using MessagePack;
using System;
using System.Collections.Generic;

namespace Common
{
    [Serializable]
    public class PassiveSkillAgentComponentInfo : EcComponentInfo
    {
        public Dictionary<int, ItemParamSkill> StatusDatas = new Dictionary<int, ItemParamSkill>();
    }

    [MessagePackObject]
    [Require(typeof(BattleComponent))]
    public partial class PassiveSkillAgentComponent : EcComponent<PassiveSkillAgentComponentInfo>
    {
        private Dictionary<int, ItemParamSkill> _StatusDatas = new Dictionary<int, ItemParamSkill>();

        public event Action<int> OnPassiveStatusUpdated;

        [Key(0)]
        public Dictionary<int, ItemParamSkill> StatusDatas
        {
            get { return _StatusDatas; }
            set { _StatusDatas = value; Dirty(); }
        }

        [IgnoreMember]
        [Newtonsoft.Json.JsonIgnore]
        public BattleComponent BattleComponent
        {
            get {
                if (_BattleComponent == null)
                {
                    _BattleComponent = GetComponent<BattleComponent>();
                }
                return _BattleComponent;
            }
        }
        private BattleComponent _BattleComponent;

        /// <summary>
        /// Builds an ItemParamSkill from level and rank, then hands it to the other overload.
        /// </summary>
        public void EquipPassiveStatus(int statusClassId, int level, int rank)
        {
            ItemParamSkill param = new ItemParamSkill();
            param.Level = level;
            param.Rank = rank;
            EquipPassiveStatus(statusClassId, param);
        }

        public void EquipPassiveStatus(int statusClassId, ItemParamSkill param)
        {
            // Overwrites any earlier entry for the same id; the event fires before Dirty.
            StatusDatas[statusClassId] = param;
            OnPassiveStatusUpdated?.Invoke(statusClassId);
            Dirty();
        }

        public ItemParamSkill GetStatusParam(int classId)
        {
            // The indexer throws KeyNotFoundException for an id that was never equipped.
            return StatusDatas[classId];
        }

        public override ushort GetOpCode()
        {
            return 58547;
        }
    }
}
