using System.Collections.Generic;
using GFrameCore;
using MessagePack;

namespace Common
{
    /// <summary>
    /// This wraps a list of ints. The opcode 2003 must match the attribute.
    /// </summary>
    [MessagePackObject(false)]
    [ExplicitOpcode(2003)]
    public class IntList : MySerializable
    {
        [Key(0)]
        public List<int> Val;

        public override ushort GetOpCode() => 2003;
    }
}
