/*
 * Hide visibility: no data, set apart from other VisibilityComponent subtypes only by its opcode.
 */
using MessagePack;

namespace Common
{
    /// <summary>
    /// 可见性-隐藏
    /// </summary>
    [MessagePackObject]
    public class VisibilityHideComponent : VisibilityComponent
    {
        public override ushort GetOpCode()
        {
            return 40390;
        }
    }
}
