/*
 * Stateless marker game-logic component that defines nothing beyond its opcode.
 */
using GFrameCore;
using MessagePack;
using UnityEngine;

namespace Common
{
    [MessagePackObject(false)]
    [ServerOnly]
    public class GameFailedPlayerDieComponent : GameLogicComponent
    {
        public override ushort GetOpCode()
        {
            return 45185;
        }
    }
}
