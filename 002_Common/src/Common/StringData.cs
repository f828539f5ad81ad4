/*
 * Single-string MessagePack payload whose ExplicitOpcode attribute and GetOpCode override both
 * give 2004.
 */
using GodNetClient.NetCore;
using GFrameCore;
using MessagePack;

namespace Common
{
    [MessagePackObject(false)]
    [ExplicitOpcode(2004)]
    public class StringData : MySerializable
    {
        [Key(0)]
        public string Val;

        public override ushort GetOpCode() => 2004;
    }
}
