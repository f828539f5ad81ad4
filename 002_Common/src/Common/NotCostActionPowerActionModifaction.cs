/*
 * Modification that copies the remaining AffectTimes onto the target action entity's
 * ActionNotCostActionPowerComponent; when that component is missing, it logs an error and changes
 * nothing.
 */
using MessagePack;

namespace Common
{
    /// <summary>
    /// 不消耗体力行动的剩余次数更新，作用于行动实体
    /// </summary>
    [MessagePackObject]
    public class NotCostActionPowerActionModifaction : EcModifaction
    {
        [Key(1)]
        public int AffectTimes;

        protected override void RunImpl(EcEntity entity)
        {
            var comp = entity.GetComponent<ActionNotCostActionPowerComponent>();
            if (comp == null)
            {
                LogUtils.Error($"NotCostActionPowerActionModifaction entity without ActionNotCostActionPowerComponent, classId:{entity.ClassId}");
                return;
            }
            // The setter marks the component dirty even when the value is unchanged.
            comp.AffectTimes = AffectTimes;
        }

        public override ushort GetOpCode()
        {
            return 3257;
        }
    }
}
