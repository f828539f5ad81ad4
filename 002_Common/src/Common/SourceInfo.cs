/*
 * Serializable snapshot of whoever caused a skill, damage or status. It holds the id, class,
 * properties, faction, skill item parameters and level, captured from a BattleComponent.
 */
using System.Collections.Generic;
using MessagePack;
using Newtonsoft.Json;

namespace Common
{
    [MessagePackObject()]
    public class SourceInfo : MySerializable
    {
        [Key(0)]
        public int Id;
        [Key(1)]
        public int ClassId;
        [Key(2)]
        public Dictionary<PropType, int> Props;
        [Key(3)]
        public int Faction;
        [Key(4)]
        public ItemParamSkill ParamSkill;
        [Key(5)]
        public float Level;

        public SourceInfo()
        {
        }

        /// <summary>
        /// Level falls back to 1 when the battle entity has no LevelComponent.
        /// </summary>
        public SourceInfo(BattleComponent battleComp, ItemParamSkill paramSkill)
        {
            Id = battleComp.Entity.Id;
            ClassId = battleComp.Entity.ClassId;
            ParamSkill = paramSkill;
            Faction = battleComp.Faction;
            Props = battleComp.PropComponent.FinalProps;
            LevelComponent comp = battleComp.GetComponent<LevelComponent>();
            Level = comp != null ? comp.Level : 1f;
        }

        /// <summary>
        /// A positive ParamSkill level overrides the stored level. ParamSkill.Level 0 with Level 3
        /// gives 3, while ParamSkill.Level 5 gives 5. ParamSkill must be set.
        /// </summary>
        public float GetSkillLevel()
        {
            if (ParamSkill.Level > 0)
                return ParamSkill.Level;
            return Level;
        }

        public override ushort GetOpCode()
        {
            return 12089;
        }
    }
}
