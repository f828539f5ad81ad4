using GFrameCore;
using MessagePack;
using UnityEngine;

namespace Common
{
    /// <summary>
    /// Stops the player's character on map MapId at StopPos. Key order as its formatter.
    /// </summary>
    [MessagePackObject(false)]
    [ExplicitOpcode(3005)]
    public class PlayerMapStopRequest : MySerializable
    {
        [Key(0)]
        public long MapId;

        [Key(1)]
        public Vector3 StopPos;

        public override ushort GetOpCode() => 3005;
    }
}
