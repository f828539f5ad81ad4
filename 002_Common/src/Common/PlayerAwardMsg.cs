using System.Collections.Generic;
using GFrameCore;
using MessagePack;

namespace Common
{
    /// <summary>
    /// Awards given to the player and their source. Key order as its formatter.
    /// </summary>
    [MessagePackObject(false)]
    [ExplicitOpcode(42015)]
    public class PlayerAwardMsg : MySerializable
    {
        [Key(0)]
        public List<AwardData> DataList = new List<AwardData>();

        [Key(1)]
        public AwardSourceData SourceData;

        public override ushort GetOpCode() => 42015;
    }
}
