/*
 * Debug modification that puts a given skill, level and rank into a skill slot of an entity. Run
 * packs the arguments with the entity id and submits them through the container's RunModifaction.
 * RunImpl passes them unchanged to SkillAgentComponent.EquipSkill.
 */
using Config;
using GFrameCore;
using MessagePack;

namespace Common
{
    [MessagePackObject(false)]
    public class DebugChangeSkillModifaction : EcModifaction
    {
        [Key(1)]
        public int SkillIndex;

        [Key(2)]
        public int SkillId;

        [Key(3)]
        public int Level;

        [Key(4)]
        public int Rank;

        protected override void RunImpl(EcEntity entity)
        {
            var com = entity.GetComponent<SkillAgentComponent>();
            
            // All four values go through as they are, with no checks at this level.
            com.EquipSkill(SkillIndex, SkillId, Level, Rank);
        }

        public static void Run(EcEntity entity, int skillIndex, int skillId, int level, int rank)
        {
            var mod = new DebugChangeSkillModifaction();
            mod.EntityId = entity.Id;
            mod.SkillIndex = skillIndex;
            mod.SkillId = skillId;
            mod.Level = level;
            mod.Rank = rank;

            entity.Container.RunModifaction(mod);
        }

        public override ushort GetOpCode()
        {
            return 31821;
        }
    }
}
