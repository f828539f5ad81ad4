using GFrameCore;
using MessagePack;

namespace Common
{
    /// <summary>
    /// Seconds hung up travelling on world map MapIndex.
    /// </summary>
    [MessagePackObject(false)]
    [ExplicitOpcode(36175)]
    public class PlayerTravelData : MySerializable
    {
        [Key(0)]
        public int MapIndex;

        [Key(1)]
        public float HangUpTotalSeconds;

        public override ushort GetOpCode() => 36175;
    }
}
