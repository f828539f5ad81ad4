using GFrameCore;
using MessagePack;

namespace Common
{
    /// <summary>
    /// Mops up stage StageId Count times. Key order as its formatter.
    /// </summary>
    [MessagePackObject(false)]
    [ExplicitOpcode(4965)]
    public class PlayerMopUpStageRequest : MySerializable
    {
        [Key(0)]
        public int StageId;

        [Key(1)]
        public int Count;

        public override ushort GetOpCode() => 4965;
    }
}
