/*
 * Logic component typed on a config info that holds CharacterClassId; it has no behaviour beyond
 * its opcode.
 */
using System;
using MessagePack;

namespace Common
{
    [Serializable]
    public class MapCharacterSpawnerComponentInfo : EcComponentInfo
    {
        /// <summary>
        /// 生成的角色的预制
        /// </summary>
        public int CharacterClassId;
    }

    /// <summary>
    /// 角色生成器
    /// </summary>
    [MessagePackObject]
    public class MapCharacterSpawnerComponent : LogicComponent<MapCharacterSpawnerComponentInfo>
    {
        public override ushort GetOpCode()
        {
            return 51253;
        }
    }
}
