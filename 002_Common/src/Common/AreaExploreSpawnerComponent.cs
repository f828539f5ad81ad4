/*
 * LogicComponent subtype with no fields or logic beyond its own opcode.
 */
using MessagePack;

namespace Common
{
    /// <summary>
    /// 探索发生器
    /// </summary>
    [MessagePackObject]
    public class AreaExploreSpawnerComponent : LogicComponent
    {
        public override ushort GetOpCode()
        {
            return 19755;
        }
    }
}
