/*
 * Single-bool MessagePack payload whose ExplicitOpcode attribute and GetOpCode override both give
 * 2000.
 */
using GodNetClient.NetCore;
using GFrameCore;
using MessagePack;

namespace Common
{
    [MessagePackObject(false)]
    [ExplicitOpcode(2000)]
    public class BoolData : MySerializable
    {
        [Key(0)]
        public bool Val;

        public override ushort GetOpCode() => 2000;
    }
}
