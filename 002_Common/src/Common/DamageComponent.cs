/*
 * Applies one resolved hit. The damage entity carries who dealt it, which skill and hit produced
 * it, the target, the amount and the crit and block flags. Run subtracts the amount from the
 * target's hit points, then raises events on the source, the target and the game root, in that
 * order. The broadcast takes the source faction from the SourceInfo snapshot, so it still works
 * when the source entity is gone. DamageComponentInfo holds per-damage configuration such as
 * statuses, the die status and movement.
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
    public class DamageStatusCfg
    {
        public int StatusId;
        public float BasePercent;
        public bool AffectedByProp = true;
    }

    [Serializable]
    public class DamageComponentInfo : EcComponentInfo
    {
        [Tooltip("作废")]
        public Dictionary<int, float> StatusDict = new Dictionary<int, float>();
        public List<DamageStatusCfg> StatusList = new List<DamageStatusCfg>();
        public float Duration = 0.5f;
        [Tooltip("死亡状态id")]
        public int DieId;
        [Tooltip("技能导致目标位移配置")]
        public SkillMoveCfg MoveCfg;
        [Tooltip("对受创对象自动触发子技能")]
        public int ChildSkillId;
    }

    [MessagePackObject()]
    public class DamageComponent : EcComponent<DamageComponentInfo>
    {
        [Key(0)]
        public SourceInfo SourceInfo;
        [Key(1)]
        public int SkillId;
        [Key(2)]
        public int HitId;
        [Key(3)]
        public int TargetId;
        [Key(4)]
        public int DamageValue;
        [Key(5)]
        public bool Crit;
        [Key(6)]
        public bool Block;
        [Key(7)]
        public Pos2d Pos;
        [Key(8)]
        public Vector3 DamageOffset;
        [Key(9)]
        public Quaternion DamageRot;

        /// <summary>
        /// Cached skill component. The getter looks it up from SkillId on first access and tries
        /// again on each access while the lookup yields null.
        /// </summary>
        private SkillComponent _Skill;
        [IgnoreMember]
        [JsonIgnore]
        public SkillComponent Skill
        {
            get
            {
                if (_Skill == null)
                {
                    _Skill = Container.GetEntity(SkillId)?.GetComponent<SkillComponent>();
                }
                return _Skill;
            }
        }

        /// <summary>
        /// The target entity must exist and have a BattleComponent. Hp is clamped at zero, so Hp 30
        /// with DamageValue 50 becomes 0. Hp is updated before any event fires, so listeners see
        /// the new value.
        /// </summary>
        public override void Run()
        {
            BattleComponent targetBatComp = Container.GetEntity(TargetId).GetComponent<BattleComponent>();
            targetBatComp.Hp = Math.Max(0, targetBatComp.Hp - DamageValue);
            EcEntity srcEnt = Container.GetEntity(SourceInfo.Id);
            BattleComponent souBatComp = null;
            // The source may already be gone. In that case only the source's hit event is skipped,
            // and the target and global events still fire.
            if (srcEnt != null)
            {
                souBatComp = srcEnt.GetComponent<BattleComponent>();
                souBatComp.FireHit(Entity.Id, TargetId, DamageValue, Block, Crit, Pos);
            }
            targetBatComp.FireDamage(Entity.Id, SourceInfo.Id, DamageValue, Block, Crit, Pos);

            //逻辑结束后进行广播           
            Container.RootEntity.GetComponent<GameComponent>().FireDamage(SourceInfo.Id, SourceInfo.Faction, TargetId, targetBatComp.Faction, DamageValue, Block, Crit, Pos);
        }

        public override ushort GetOpCode()
        {
            return 1265;
        }
    }
}
