/*
 * Action component type with no data or behaviour beyond its opcode.
 */
using MessagePack;

namespace Common
{
    /// <summary>
    /// 大世界冒险战斗的行动
    /// </summary>
    [MessagePackObject]
    public class ActionWorldAdventureComponent : ActionBaseComponent
    {
        public override ushort GetOpCode()
        {
            return 5196;
        }
    }
}
