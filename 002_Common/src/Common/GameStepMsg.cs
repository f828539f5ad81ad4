using GFrameCore;
using MessagePack;

namespace Common
{
    /// <summary>
    /// One step of a round: at Time seconds after the round start, the message Data of type MsgType.
    /// </summary>
    [MessagePackObject(false)]
    [ExplicitOpcode(30925)]
    public class GameStepMsg : MySerializable
    {
        [Key(0)]
        public float Time;

        [Key(1)]
        public int MsgType;

        [Key(2)]
        public byte[] Data;

        public override ushort GetOpCode() => 30925;
    }
}
