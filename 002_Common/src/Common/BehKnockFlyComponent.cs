/*
 * Serializable action data carrying a knock-fly Power and MaxDistance, with no behavior beyond its
 * opcode.
 */
using MessagePack;

namespace Common
{
    [MessagePackObject]
    public class BehKnockFlyComponent : ActionBaseComponent
    {
        [Key(0)]
        public float Power;
        [Key(1)]
        public int MaxDistance;


        public override ushort GetOpCode()
        {
            return 35324;
        }
    }
}
