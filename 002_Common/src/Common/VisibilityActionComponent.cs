/*
 * Action visibility: a VisibilityComponent subtype with no data, set apart only by its own opcode.
 */
using MessagePack;

namespace Common
{
    /// <summary>
    /// 可见性-行动
    /// </summary>
    [MessagePackObject]
    public class VisibilityActionComponent : VisibilityComponent
    {
        public override ushort GetOpCode()
        {
            return 26690;
        }
    }
}
