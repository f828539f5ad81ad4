using GFrameCore;
using MessagePack;

namespace Common
{
    /// <summary>
    /// A task of the player and how often it was completed.
    /// </summary>
    [MessagePackObject(false)]
    [ExplicitOpcode(50410)]
    public class TaskData : MySerializable
    {
        [Key(0)]
        public int TaskId;

        [Key(1)]
        public int TaskClassId;

        [Key(2)]
        public int CompletedTimes;

        public override ushort GetOpCode() => 50410;
    }
}
