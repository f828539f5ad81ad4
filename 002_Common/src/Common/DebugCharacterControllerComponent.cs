/*
 * Marker component with no state or logic of its own; only its attributes and opcode are defined.
 */
using GFrameCore;
using MessagePack;
using UnityEngine;

namespace Common
{
    [MessagePackObject(false)]
    [ServerOnly]
    [Require(typeof(RoundComponent))]
    public class DebugCharacterControllerComponent : EcComponent
    {
        public override ushort GetOpCode()
        {
            return 38847;
        }
    }
}
