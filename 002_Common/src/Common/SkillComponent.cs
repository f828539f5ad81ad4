/*
 * Defines skill configuration and the runtime skill entity. SkillComponentInfo describes
 * targeting, range, property scaling, the hits to spawn with their delays, and any caster
 * movement. SkillComponent records the cast itself: the caster snapshot, target point or entity,
 * slot index and parent. It resolves the caster and target entities lazily from their ids. On Run
 * the caster is turned to the skill's facing, the skill is placed at the caster's cell, and the
 * caster's SkillAgentComponent is told the skill was applied.
 */
using System;
using System.Collections.Generic;
using GFrameCore;
using MessagePack;
using Newtonsoft.Json;
using UnityEngine;

namespace Common
{
    [Serializable]
    public class SkillPropCfg
    {
        [Tooltip("主动属性id系数")]
        public int PropId;
        [Tooltip("品质缩放属性id")]
        public int RankScalePropId;
        [Tooltip("品质属性id（加法）")]
        public int RankPropId;
        /// <summary>
        /// Maps each property type to an integer factor. StatusPropComponent passes its
        /// SkillPropCfg into BattleFormula.CalcSkillProps, so the same shape serves both skills and
        /// statuses.
        /// </summary>
        public Dictionary<PropType, int> PropFactors = new Dictionary<PropType, int>();
    }

    [Serializable]
    public class HitCfg
    {
        public int ClassId;
        /// <summary>
        /// With Delay 0.2, a distance of 3 and DelayDistFactor 0.1, the tooltip formula gives a
        /// final delay of 0.5.
        /// </summary>
        public float Delay;
        [Tooltip("根据距离计算的延迟：FinalDelay = Delay + dist * DelayDistFactor")]
        public float DelayDistFactor;
    }

    [Serializable]
    public class SkillMoveCfg
    {
        public int MoveBehaviourId;
        public float Delay;
        [Tooltip("目标位置是否是相对于技能起点，如果为false则相对于技能目标点")]
        public bool RelativeToSource;
        public Pos2d Offset;
    }

    [Serializable]
    public class SkillAiCfg
    {
        [Tooltip("就算本技能是远程技能，也不在最后一次施展时保持距离")]
        public bool DontKeepDistance;
    }

    [Serializable]
    public class SkillComponentInfo : EcComponentInfo
    {
        [Tooltip("技能类型（攻击、治疗、buff、debuff）")]
        public SkillType SkillType;
        [Tooltip("技能目标类型，分为对点施展的技能和对物件施展的技能")]
        public SkillTargetType SkillTargetType;
        [Tooltip("起效目标类型")]
        public HitTargetType TargetType;
        [Tooltip("远程/近战")]
        public SkillRangeType RangeType;
        [Tooltip("五行属性")]
        public ElementType ElementType;
        public ActionType ActionType = ActionType.Skill;
        public List<Pos2d> Range;
        public SkillPropCfg PropCfg = new SkillPropCfg();
        public List<HitCfg> HitList;
        public float Duration = 1f;
        public float HitEndDuration = -1f;
        [Tooltip("技能导致放技能的玩家自身的位移")]
        public List<SkillMoveCfg> SourceMoveList;
        public SkillAiCfg Ai;
    }

    [MessagePackObject()]
    [JsonObject(MemberSerialization.OptOut)]
    public class SkillComponent : EcComponent<SkillComponentInfo>
    {
        [Key(0)]
        public SourceInfo SourceInfo;        
        [Key(1)]
        public Pos2d TargetPos;
        [Key(2)]
        public int TargetId;
        [Key(3)]
        public int SkillIndex;
        [Key(4)]
        public int ParentId;

        /// <summary>
        /// Props and ElementType are excluded from both MessagePack and JSON, so neither serializer
        /// carries them.
        /// </summary>
        [IgnoreMember]
        [JsonIgnore]
        public Dictionary<PropType, int> Props;

        [IgnoreMember]
        [JsonIgnore]
        public ElementType ElementType;

        private EcEntity _SourceEnt;
        [IgnoreMember]
        [JsonIgnore]
        public EcEntity SourceEnt
        {
            get
            {
                if (_SourceEnt == null)
                {
                    _SourceEnt = Container.GetEntity(SourceInfo.Id);
                }
                return _SourceEnt;
            }
        }

        private EcEntity _TargetEnt;
        [IgnoreMember]
        [JsonIgnore]
        public EcEntity TargetEnt
        {
            get
            {
                // The lookup runs only for a positive TargetId, so a skill without a target entity
                // returns null without querying the container.
                if (_TargetEnt == null && TargetId > 0)
                {
                    _TargetEnt = Container.GetEntity(TargetId);
                }
                return _TargetEnt;
            }
        }

        /// <summary>
        /// SourceEnt must resolve here, because Run uses it without a check.
        /// </summary>
        public override void Run()
        {
            //因为info的同步在后面，所以server端会在这里设置方向，client端会在info下发后重设方向，但不会起作用（因为已经turn过了）
            SourceEnt.GridTransform.TurnTo(GridTransform.Direction);
            GridTransform.Pos = SourceEnt.GridTransform.Pos;
            // A negative SkillIndex skips the agent notification. A caster without a
            // SkillAgentComponent is skipped as well.
            if (SkillIndex >= 0)
            {
                SkillAgentComponent skillAgent = SourceEnt.GetComponent<SkillAgentComponent>();
                if (skillAgent != null)
                {
                    skillAgent.NotifySkillApply(this);
                }
            }
        }

        public override ushort GetOpCode()
        {
            return 59476;
        }
    }
}
