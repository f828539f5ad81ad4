/*
 * Message that sends several GameRoundMsg entries together in one list.
 */
using System.Collections.Generic;
using GFrameCore;
using MessagePack;

namespace Common
{
    /// <summary>
    /// Several rounds at once.
    /// </summary>
    [MessagePackObject(false)]
    [ExplicitOpcode(4007)]
    public class GamePackMsg : MySerializable
    {
        [Key(0)]
        public List<GameRoundMsg> RoundList;

        /// <summary>
        /// Returns the same value as the ExplicitOpcode attribute above.
        /// </summary>
        public override ushort GetOpCode() => 4007;
    }
}
