/*
 * Server-only game-logic component whose typed config holds one value, CharacterClassId, which
 * starts at 3100 unless a config assigns it.
 */
using GFrameCore;
using MessagePack;
using UnityEngine;

namespace Common
{
    [System.Serializable]
    public class PlayerSpawnerComponentInfo : EcComponentInfo
    {
        public int CharacterClassId = 3100;
    }

    [MessagePackObject(false)]
    [ServerOnly]
    public class PlayerSpawnerComponent : GameLogicComponent<PlayerSpawnerComponentInfo>
    {
        public override ushort GetOpCode()
        {
            return 49621;
        }
    }
}
