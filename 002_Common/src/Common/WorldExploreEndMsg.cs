using System.Collections.Generic;
using GFrameCore;
using MessagePack;

namespace Common
{
    /// <summary>
    /// An exploration of world map WorldMapIndex ended on map MapId: score, progress before and after, awards (item index to amount).
    /// </summary>
    [MessagePackObject(false)]
    [ExplicitOpcode(35961)]
    public class WorldExploreEndMsg : MySerializable
    {
        [Key(0)]
        public int WorldMapIndex;

        [Key(1)]
        public int Score;

        [Key(2)]
        public long MapId;

        [Key(3)]
        public int Progress;

        [Key(4)]
        public int PreProgress;

        [Key(5)]
        public Dictionary<int, int> AwardDict;

        public override ushort GetOpCode() => 35961;
    }
}
