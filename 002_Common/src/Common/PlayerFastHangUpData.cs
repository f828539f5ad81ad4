using GFrameCore;
using MessagePack;

namespace Common
{
    /// <summary>
    /// Fast hang-ups: in total, today, and when the last one was.
    /// </summary>
    [MessagePackObject(false)]
    [ExplicitOpcode(5639)]
    public class PlayerFastHangUpData : MySerializable
    {
        [Key(0)]
        public int FastHangUpCount;

        [Key(1)]
        public int TodayFastHangUpCount;

        [Key(2)]
        public long LastFastHangUpTime;

        public override ushort GetOpCode() => 5639;
    }
}
