/*
 * Describes a skill hit. HitComponentInfo lists the scope cells with their delays and damage
 * offsets, plus the damage id and the property used for percentage damage. HitComponent links a
 * hit instance back to its skill entity through SkillId. Init orders the scope once so that cells
 * come in order of delay.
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
    public class HitScopCfg
    {
        public Pos2d Pos;
        public float Delay;
        public Vector3 DamageOffset = new Vector3(0, 1, 0);
        public Quaternion DamageRotation = Quaternion.identity;
    }

    [Serializable]
    public class HitComponentInfo : EcComponentInfo
    {
        [Tooltip("伤害范围")]
        public List<HitScopCfg> Scope;
        [Tooltip("伤害互斥类型")]
        public ActionType DamageActionType = ActionType.Damage;
        [Tooltip("伤害id")]
        public int DamageId;
        [Tooltip("百分比伤害计算属性")]
        public PropType DamageProp;
        [Tooltip("所有damage都触发之后多久销毁自身")]
        public float DestroyDelay;
        [Tooltip("召回角色id")]
        public int SummonId;
        [Tooltip("召回角色状态")]
        public List<int> SummonStatus;

        public override void Init()
        {
            // Sorts by delay first, then by distance. Delays of 0.2 and 0.1 give about 100000 ×
            // 0.1 = 10000, so the later one sorts after. Delay differences below 0.00001 truncate
            // to 0, and the Pos magnitude difference then puts nearer cells first. Scope must be
            // non-null here.
            Scope.Sort((HitScopCfg l, HitScopCfg r) =>
            {
                return (int)(100000 * (l.Delay - r.Delay)) + (l.Pos.Magnitude() - r.Pos.Magnitude());
            });
        }
    }

    [MessagePackObject()]
    [JsonObject(MemberSerialization.OptOut)]
    public class HitComponent : EcComponent<HitComponentInfo>
    {
        [Key(0)]
        public int SkillId;
        [Key(1)]
        public int HitIndex;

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

        public override ushort GetOpCode()
        {
            return 34000;
        }
    }
}
