using GFrameCore;
using MessagePack;

namespace Common
{
    /// <summary>
    /// Starts travelling on world map mapIndex.
    /// </summary>
    [MessagePackObject(false)]
    [ExplicitOpcode(18320)]
    public class PlayerStartTravelRequest : MySerializable
    {
        [Key(0)]
        public int mapIndex;

        public override ushort GetOpCode() => 18320;
    }
}
