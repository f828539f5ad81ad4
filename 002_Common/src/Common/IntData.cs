/*
 * Single-int MessagePack payload whose ExplicitOpcode attribute and GetOpCode override both give
 * 2001.
 */
using GodNetClient.NetCore;
using GFrameCore;
using MessagePack;

namespace Common
{
    [MessagePackObject(false)]
    [ExplicitOpcode(2001)]
    public class IntData : MySerializable
    {
        [Key(0)]
        public int Val;

        public override ushort GetOpCode() => 2001;
    }
}
