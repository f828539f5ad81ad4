/*
 * Marker component with no fields and no lifecycle overrides; only its presence and opcode carry
 * meaning.
 */
using MessagePack;

namespace Common
{
    /// <summary>
    /// 立刻销毁组件，无时间延迟，配合EntityDestroyHelper
    /// 当服务器看到玩家放炮弹，不记录此组件，也不发送
    /// </summary>
    [MessagePackObject]
    public class ImmediateDestroyComponent : EcComponent
    {

        public override ushort GetOpCode()
        {
            return 44242;
        }
    }
}
