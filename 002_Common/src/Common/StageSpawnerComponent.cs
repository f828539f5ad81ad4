/*
 * Stage spawner: a LogicComponent whose StageSpawnerComponentInfo has no fields, so the component
 * carries no configuration of its own.
 */
using System;
using MessagePack;

namespace Common
{
    [Serializable]
    public class StageSpawnerComponentInfo : EcComponentInfo
    {
    }

    /// <summary>
    /// 舞台发生器
    /// </summary>
    [MessagePackObject]
    public class StageSpawnerComponent : LogicComponent<StageSpawnerComponentInfo>
    {
        public override ushort GetOpCode()
        {
            return 13473;
        }
    }
}
