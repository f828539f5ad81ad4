using System.Collections.Generic;
using GFrameCore;
using MessagePack;

namespace Common
{
    /// <summary>
    /// One round: the steps to replay in order.
    /// </summary>
    [MessagePackObject(false)]
    [ExplicitOpcode(4002)]
    public class GameRoundMsg : MySerializable
    {
        [Key(0)]
        public List<GameStepMsg> StepList;

        public override ushort GetOpCode() => 4002;
    }
}
