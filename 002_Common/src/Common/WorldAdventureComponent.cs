/*
 * World adventure marker component with no data of its own, identified only by its type and
 * opcode.
 */
using MessagePack;

namespace Common
{
    /// <summary>
    /// 大世界冒险（与WorldStageComponent同实体）
    /// </summary>
    [MessagePackObject]
    public class WorldAdventureComponent : EcComponent
    {
        public override ushort GetOpCode()
        {
            return 56967;
        }
    }
}
