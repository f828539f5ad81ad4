using System.Collections.Generic;
using GFrameCore;
using MessagePack;

namespace Common
{
    /// <summary>
    /// One award: Amount of item Id with its params. Key order as its formatter.
    /// </summary>
    [MessagePackObject(false)]
    [ExplicitOpcode(34288)]
    public class PlayerSingleAwardData : MySerializable
    {
        [Key(0)]
        public int Id;

        [Key(1)]
        public int Amount;

        [Key(2)]
        public Dictionary<string, ItemParam> ParamDict;

        public override ushort GetOpCode() => 34288;
    }
}
