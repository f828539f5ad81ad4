using GFrameCore;
using MessagePack;

namespace Common
{
    /// <summary>
    /// An element of a game record.
    /// </summary>
    [MessagePackObject(false)]
    [ExplicitOpcode(2016)]
    public class MessageData : MySerializable
    {
        public override ushort GetOpCode() => 2016;
    }
}
