/*
 * Result that activates world maps. Its Info holds world-map indices, and the component reads that
 * Info typed through StageResultComponent<T>.Info.
 */
using System;
using System.Collections.Generic;
using MessagePack;

namespace Common
{
    [Serializable]
    public class StageResultActiveWorldMapComponentInfo : EcComponentInfo
    {
        /// <summary>
        /// 激活的世界地图序号
        /// </summary>
        public List<int> WorldMapIndexList = new List<int>();
    }

    /// <summary>
    /// 关卡结果-激活世界地图，作用于玩家，由服务器处理
    /// </summary>
    [MessagePackObject()]
    public class StageResultActiveWorldMapComponent : StageResultComponent<StageResultActiveWorldMapComponentInfo>
    {
        public override ushort GetOpCode()
        {
            return 3673;
        }
    }
}
