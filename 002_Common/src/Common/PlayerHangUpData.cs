using System.Collections.Generic;
using GFrameCore;
using MessagePack;

namespace Common
{
    /// <summary>
    /// Where the player hangs up since when, and what home and travel hang-up gathered.
    /// </summary>
    [MessagePackObject(false)]
    [ExplicitOpcode(28131)]
    public class PlayerHangUpData : MySerializable
    {
        [Key(0)]
        public int HangUpMapIndex;

        [Key(1)]
        public long HangUpStartTime;

        [Key(2)]
        public HangUpType HangUpType;

        [Key(3)]
        public Dictionary<int, int> HomeReward = new Dictionary<int, int>();

        [Key(4)]
        public float HomeTotalSeconds;

        [Key(5)]
        public List<PlayerTravelData> TravelData = new List<PlayerTravelData>();

        public override ushort GetOpCode() => 28131;
    }
}
