using System.Collections.Generic;
using GFrameCore;
using MessagePack;

namespace Common
{
    /// <summary>
    /// The player's record of a world map: active entries, entity states and unlocked positions.
    /// </summary>
    [MessagePackObject(false)]
    [ExplicitOpcode(52684)]
    public class PlayerWorldMapData : MySerializable
    {
        [Key(0)]
        public int Index;

        [Key(1)]
        public List<int> ActiveEntryList = new List<int>();

        [Key(2)]
        public Dictionary<int, int> EntityStateDict = new Dictionary<int, int>();

        [Key(3)]
        public HashSet<Pos2d> UnlockPosSet = new HashSet<Pos2d>();

        public override ushort GetOpCode() => 52684;
    }
}
