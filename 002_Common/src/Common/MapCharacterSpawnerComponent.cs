using System;
using MessagePack;

namespace Common
{
    [Serializable]
    public class MapCharacterSpawnerComponentInfo : EcComponentInfo
    {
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
