/*
 * Stateless game-logic component that defines nothing beyond its opcode.
 */
using GFrameCore;
using MessagePack;
using UnityEngine;

namespace Common
{
    [MessagePackObject(false)]
    public class MonsterSpawnerComponent : GameLogicComponent
    {
        public override ushort GetOpCode()
        {
            return 8704;
        }
    }
}
