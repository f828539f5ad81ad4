/*
 * Map-change result. Its Info lists target world-map indices, reached through the typed Info of
 * the result base.
 */
using System;
using System.Collections.Generic;
using MessagePack;

namespace Common
{
    [Serializable]
    public class StageResultChangeMapComponentInfo : EcComponentInfo
    {
        /// <summary>
        /// 要换到的世界地图序号
        /// </summary>
        public List<int> WorldMapIndexList = new List<int>();
    }

    /// <summary>
    /// 关卡结果-修改地图，作用于玩家，由服务器处理
    /// </summary>
    [MessagePackObject()]
    public class StageResultChangeMapComponent : StageResultComponent<StageResultChangeMapComponentInfo>
    {
        public override ushort GetOpCode()
        {
            return 31892;
        }
    }
}
