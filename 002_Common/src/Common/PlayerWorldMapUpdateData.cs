using System.Collections.Generic;
using GFrameCore;
using MessagePack;

namespace Common
{
    /// <summary>
    /// Changes to the world map MapIndex: stage states, entries switched on or off, positions unlocked and locked.
    /// </summary>
    [MessagePackObject(false)]
    [ExplicitOpcode(50316)]
    public class PlayerWorldMapUpdateData : MySerializable
    {
        [Key(0)]
        public int MapIndex;

        [Key(1)]
        public Dictionary<int, int> StageStateDict;

        [Key(2)]
        public Dictionary<int, bool> EntryActiveDict;

        [Key(3)]
        public HashSet<Pos2d> UnlockPosSet;

        [Key(4)]
        public HashSet<Pos2d> LockPosSet;

        public override ushort GetOpCode() => 50316;
    }
}
