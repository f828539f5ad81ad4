/*
 * MessagePack payload with an id, name, level, a list of player ids, a map id and items keyed by
 * int; both collections start empty rather than null.
 */
using MessagePack;
using GFrameCore;
using System.Collections.Generic;

namespace Common
{
    [MessagePackObject]
    [ExplicitOpcode(103)]
    public class Corporation : MySerializable
    {
        [Key(0)]
        public long Id;

        [Key(1)]
        public string Name;

        [Key(2)]
        public int Level;

        [Key(3)]
        public List<int> PlayerIds = new List<int>();

        [Key(4)]
        public long MapId;

        [Key(5)]
        public Dictionary<int, ItemData> Items = new Dictionary<int, ItemData>();

        public override ushort GetOpCode() => 103;
    }
}
