using System.Collections.Generic;
using GFrameCore;
using MessagePack;

namespace Common
{
    /// <summary>
    /// Tasks removed (by task id) and tasks added or changed.
    /// </summary>
    [MessagePackObject(false)]
    [ExplicitOpcode(29585)]
    public class PlayerTaskUpdateMsg : MySerializable
    {
        [Key(0)]
        public List<int> RemoveTaskList = new List<int>();

        [Key(1)]
        public List<TaskData> TaskList = new List<TaskData>();

        public override ushort GetOpCode() => 29585;
    }
}
