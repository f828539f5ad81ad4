/*
 * Team message with no fields. The ExplicitOpcode attribute and GetOpCode both give the opcode
 * 102.
 */
using GFrameCore;
using MessagePack;

namespace Common
{
    /// <summary>
    /// A team.
    /// </summary>
    [MessagePackObject(false)]
    [ExplicitOpcode(102)]
    public class Team : MySerializable
    {
        public override ushort GetOpCode() => 102;
    }
}
