using System.Collections.Generic;
using GFrameCore;
using MessagePack;

namespace Common
{
    /// <summary>
    /// A recorded game. Key order as its formatter.
    /// </summary>
    [MessagePackObject(false)]
    [ExplicitOpcode(3002)]
    public class PlayerGameRecordMsg : MySerializable
    {
        [Key(0)]
        public List<MessageData> RecordList;

        public override ushort GetOpCode() => 3002;
    }
}
