/*
 * Component type with no data or behaviour beyond its opcode.
 */
using MessagePack;

namespace Common
{
    /// <summary>
    /// 实体可见性代理
    /// </summary>
    [MessagePackObject]
    public class EntityVisibilityAgentComponent : EcComponent
    {
        public override ushort GetOpCode()
        {
            return 26123;
        }
    }
}
