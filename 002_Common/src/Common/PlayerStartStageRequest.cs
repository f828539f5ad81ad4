/*
 * Serialized request carrying the id of the stage to start.
 */
using GFrameCore;
using MessagePack;

namespace Common
{
    /// <summary>
    /// Starts the stage StageId.
    /// </summary>
    [MessagePackObject(false)]
    [ExplicitOpcode(22245)]
    public class PlayerStartStageRequest : MySerializable
    {
        [Key(0)]
        public int StageId;

        /// <summary>
        /// Returns the same value as the ExplicitOpcode attribute above.
        /// </summary>
        public override ushort GetOpCode() => 22245;
    }
}
