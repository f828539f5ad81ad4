/*
 * LogicComponent subtype with no fields or logic beyond its own opcode.
 */
using MessagePack;

namespace Common
{
    /// <summary>
    /// 冒险发生器
    /// </summary>
    [MessagePackObject]
    public class AdventureSpawnerComponent : LogicComponent
    {
        public override ushort GetOpCode()
        {
            return 42799;
        }
    }
}
