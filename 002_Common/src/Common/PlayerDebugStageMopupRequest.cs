using GFrameCore;
using MessagePack;

namespace Common
{
    /// <summary>
    /// GM: mops up Count stages; the reply is a PlayerMopUpStageResponse.
    /// </summary>
    [MessagePackObject(false)]
    [ExplicitOpcode(12200)]
    public class PlayerDebugStageMopupRequest : MySerializable
    {
        [Key(0)]
        public int Count;

        public override ushort GetOpCode() => 12200;
    }
}
