/*
 * Manages an entity's active skill slots. Each SkillData resolves its skill and hit prefabs by
 * class id. It then derives Props by merging the caster's source props with skill props computed
 * from level and rank. The agent initializes every slot in Start and subscribes to
 * PropComponent.OnPropUpdated to recompute all slots; End unsubscribes. Usability combines an
 * action check with a cooldown counted in rounds since LastRound, which NotifySkillApply stamps.
 * EquipSkill, FindUsableSkills and NotifySkillApply rely on references that Start fills.
 */
using MessagePack;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Common
{
    [Serializable]
    [MessagePackObject]
    public class SkillData : MySerializable
    {
        [Key(0)]
        public int SkillClassId;
        [Key(1)]
        public ItemParamSkill Param;
        /// <summary>
        /// Every assignment raises OnLastRoundUpdated; the value starts at 0.
        /// </summary>
        [Key(2)]
        public int LastRound { get => _LastRound; set { _LastRound = value; OnLastRoundUpdated?.Invoke(this); } }
        private int _LastRound;

        public event Action<SkillData> OnSkillPropUpdated;
        public event Action<SkillData> OnLastRoundUpdated;

        /// <summary>
        /// These runtime members are not serialized and are rebuilt by Init and Update.
        /// </summary>
        [IgnoreMember]
        [JsonIgnore]
        public SourceInfo SourceInfo;
        [IgnoreMember]
        [JsonIgnore]
        public Dictionary<PropType, int> Props;
        [IgnoreMember]
        [JsonIgnore]
        [HideInInspector]
        public SkillComponentInfo SkillCompInfo;
        [IgnoreMember]
        [JsonIgnore]
        [HideInInspector]
        public List<HitComponentInfo> HitInfoList = new List<HitComponentInfo>();

        /// <summary>
        /// If the skill prefab is missing, the error is logged and the method returns early,
        /// leaving SkillCompInfo and Props unset. A missing hit prefab is skipped, and HitInfoList
        /// is appended to, never cleared.
        /// </summary>
        public void Init(BattleComponent battleComp)
        {
            var skillPrefab = EntityManager.Instance.GetPrefab<SkillComponent>(SkillClassId);
            if (skillPrefab == null)
            {
                LogUtils.Error(string.Format("Skill not exist, classId:{0}", SkillClassId));
                return;
            }
            SkillCompInfo = skillPrefab.Info;

            foreach (var hitCfg in SkillCompInfo.HitList)
            {
                HitComponent hitPrefab = EntityManager.Instance.GetPrefab<HitComponent>(hitCfg.ClassId);
                if (hitPrefab == null)
                {
                    LogUtils.Error(string.Format("Hit not exist, skillClassId:{0} hitId:{1}", SkillClassId, hitCfg.ClassId));
                    continue;
                }
                HitInfoList.Add(hitPrefab.Info);
            }

            Update(battleComp);
        }

        /// <summary>
        /// Rebuilds SourceInfo from the current battle stats and Param, then merges in the skill's
        /// props and notifies listeners.
        /// </summary>
        public void Update(BattleComponent battleComp)
        {
            SourceInfo = new SourceInfo(battleComp, Param);
            var skillProps = BattleFormula.CalcSkillProps(SkillCompInfo.PropCfg, SourceInfo.GetSkillLevel(), SourceInfo.ParamSkill.Rank);
            Props = BattleFormula.AddProps(SourceInfo.Props, skillProps);

            OnSkillPropUpdated?.Invoke(this);
        }

        public override ushort GetOpCode()
        {
            return 23408;
        }
    }

    [Serializable]
    public class SkillAgentComponentInfo : EcComponentInfo
    {
        public List<SkillData> SkillDatas;
    }

    [MessagePackObject]
    [Require(typeof(BattleComponent))]
    public partial class SkillAgentComponent : EcComponent<SkillAgentComponentInfo>
    {
        private List<SkillData> _SkillDatas = new List<SkillData>();

        public event Action<int> OnSkillUpdated;

        [Key(0)]
        public List<SkillData> SkillDatas
        {
            get => _SkillDatas;
            set { _SkillDatas = value; Dirty(); }
        }

        [IgnoreMember]
        [JsonIgnore]
        public BattleComponent BattleComponent { get; set; }
        private RoundComponent RoundComponent;
        private ActionAgentComponent ActionAgent;

        /// <summary>
        /// Subscribes before initializing the slots, so every slot is also refreshed on later prop
        /// changes.
        /// </summary>
        public override void Start()
        {
            RoundComponent = GetComponent<RoundComponent>();
            ActionAgent = GetComponent<ActionAgentComponent>();
            BattleComponent = GetComponent<BattleComponent>();

            BattleComponent.PropComponent.OnPropUpdated += PropComponent_OnPropUpdated;

            foreach (var skillData in SkillDatas)
            {
                skillData.Init(BattleComponent);
            }
        }

        public void EquipSkill(int index, int skillId, int level, int rank)
        {
            ItemParamSkill param = new ItemParamSkill();
            param.Level = level;
            param.Rank = rank;
            EquipSkill(index, skillId, param);
        }

        /// <summary>
        /// An index at or past Count appends, so index 5 in a two-slot list fills slot 2, while
        /// OnSkillUpdated still reports 5. A negative index throws.
        /// </summary>
        public void EquipSkill(int index, int skillId, ItemParamSkill param)
        {
            SkillData skillData = new SkillData();
            skillData.SkillClassId = skillId;
            skillData.Param = param;
            if (BattleComponent != null)
            {
                skillData.Init(BattleComponent);
            }

            if (index >= SkillDatas.Count)
            {
                SkillDatas.Add(skillData);
            }
            else
            {
                SkillDatas[index] = skillData;
            }

            OnSkillUpdated?.Invoke(index);

            Dirty();
        }

        public override void End(MySerializable userData)
        {
            BattleComponent.PropComponent.OnPropUpdated -= PropComponent_OnPropUpdated;
        }

        private void PropComponent_OnPropUpdated(PropComponent propComp)
        {
            foreach (var skillData in SkillDatas)
            {
                skillData.Update(BattleComponent);
            }
        }

        /// <summary>
        /// A slot qualifies when the action agent can start its action type and Round - LastRound
        /// exceeds the cooldown; for example, with cd 2 and LastRound 5, the skill becomes usable
        /// from round 8.
        /// </summary>
        public List<int> FindUsableSkills()
        {
            List<int> idxList = new List<int>();
            for (int i = 0; i < SkillDatas.Count; i++)
            {
                var data = SkillDatas[i];
                // 行动力
                if (ActionAgent.CanStart(data.SkillCompInfo.ActionType))
                {
                    // cd
                    int cd = BattleFormula.SkillCD(data.Props);
                    if (RoundComponent.Round - data.LastRound > cd)
                    {
                        idxList.Add(i);
                    }
                }
            }
            return idxList;
        }

        /// <summary>
        /// Returns the first slot whose cooldown will have passed one round from now, ignoring the
        /// action check, or -1 if none; with the numbers above, this happens at round 7.
        /// </summary>
        public int FindNextRoundUsableSkill()
        {
            for (int i = 0; i < SkillDatas.Count; i++)
            {
                var data = SkillDatas[i];
                int cd = BattleFormula.SkillCD(data.Props);
                if (RoundComponent.Round + 1 - data.LastRound > cd)
                {
                    return i;
                }
            }
            return -1;
        }

        public SkillData GetSkillData(int index)
        {
            return SkillDatas[index];
        }

        public void NotifySkillApply(SkillComponent skill)
        {
            if (RoundComponent == null) return;
            // SkillIndex selects the slot to stamp with the current round.
            SkillUpdateLastRound(skill.SkillIndex, RoundComponent.Round);
        }

        public void SkillUpdateLastRound(int index, int round)
        {
            // Dirty is needed because LastRound is serialized inside SkillDatas.
            SkillDatas[index].LastRound = round;
            Dirty();
        }

        public override ushort GetOpCode()
        {
            return 31255;
        }
    }
}
