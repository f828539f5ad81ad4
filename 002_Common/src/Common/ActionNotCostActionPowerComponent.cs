/*
 * Serialized counter of remaining AffectTimes on an action entity.
 */
using MessagePack;

namespace Common
{
    /// <summary>
    /// 不消耗体力：剩余AffectTimes次移动不消耗体力
    /// </summary>
    [MessagePackObject]
    public class ActionNotCostActionPowerComponent : ActionBaseComponent
    {
        private int _AffectTimes;
        [Key(0)]
        public int AffectTimes
        {
            get => _AffectTimes;
            set
            {
                // Marks the component dirty on every set, including a set to an unchanged value.
                _AffectTimes = value;
                Dirty();
            }
        }

        public override ushort GetOpCode()
        {
            return 18179;
        }
    }
}
