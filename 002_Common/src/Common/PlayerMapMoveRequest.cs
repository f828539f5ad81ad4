using System.Collections.Generic;
using GFrameCore;
using MessagePack;

namespace Common
{
    /// <summary>
    /// Moves the player's character on map MapId along Path. Key order as its formatter.
    /// </summary>
    [MessagePackObject(false)]
    [ExplicitOpcode(3013)]
    public class PlayerMapMoveRequest : MySerializable
    {
        [Key(0)]
        public long MapId;

        [Key(1)]
        public List<Pos2d> Path;

        public override ushort GetOpCode() => 3013;
    }
}
