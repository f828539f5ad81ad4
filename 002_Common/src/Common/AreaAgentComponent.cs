/*
 * Maps grid cells to area numbers. The config lists the cells of each area, Init builds the
 * reverse lookup, and GridToArea reads it.
 */
using System;
using System.Collections.Generic;
using MessagePack;
using Newtonsoft.Json;

namespace Common
{
    [Serializable]
    public class AreaAgentComponentInfo : EcComponentInfo
    {
        /// <summary>
        /// 每个区域的格子，下标即区域编号
        /// </summary>
        public List<List<Pos2d>> Areas = new List<List<Pos2d>>();

        /// <summary>
        /// 格子到区域编号，由Areas生成
        /// </summary>
        [JsonIgnore]
        public Dictionary<Pos2d, int> PosAreaDict = new Dictionary<Pos2d, int>();

        public override void Init()
        {
            // The lookup is rebuilt from scratch on each Init. A cell listed in several areas
            // keeps the highest index, because later areas overwrite earlier ones: a cell in areas
            // 1 and 3 maps to 3.
            PosAreaDict = new Dictionary<Pos2d, int>();
            for (int i = 0; i < Areas.Count; ++i)
            {
                foreach (var pos in Areas[i])
                {
                    PosAreaDict[pos] = i;
                }
            }
        }
    }

    /// <summary>
    /// 地图的区域划分
    /// </summary>
    [MessagePackObject]
    public class AreaAgentComponent : EcComponent<AreaAgentComponentInfo>
    {
        /// <summary>
        /// 不在任何区域（外围）时返回-1
        /// </summary>
        public int GridToArea(Pos2d pos)
        {
            int area;
            // Reads only PosAreaDict, so this reflects Areas as they were when Init last ran.
            if (Info.PosAreaDict.TryGetValue(pos, out area))
            {
                return area;
            }
            return -1;
        }

        public override ushort GetOpCode()
        {
            return 28104;
        }
    }
}
