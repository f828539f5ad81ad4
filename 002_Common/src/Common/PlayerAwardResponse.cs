using System.Collections.Generic;
using GFrameCore;
using MessagePack;

namespace Common
{
    /// <summary>
    /// The items (item index to amount) an award gave. Key order as its formatter.
    /// </summary>
    [MessagePackObject(false)]
    [ExplicitOpcode(46979)]
    public class PlayerAwardResponse : MySerializable
    {
        [Key(0)]
        public Dictionary<int, int> Items;

        public override ushort GetOpCode() => 46979;
    }
}
