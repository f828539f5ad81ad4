using GFrameCore;
using MessagePack;

namespace Common
{
    /// <summary>
    /// Takes the reward of world map MapIndex at Progress. Key order as its formatter.
    /// </summary>
    [MessagePackObject(false)]
    [ExplicitOpcode(26880)]
    public class PlayerGetWorldMapProgressRewardRequest : MySerializable
    {
        [Key(0)]
        public int MapIndex;

        [Key(1)]
        public int Progress;

        public override ushort GetOpCode() => 26880;
    }
}
