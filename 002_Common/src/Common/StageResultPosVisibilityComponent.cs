/*
 * Position-visibility result. Its Info holds StageResultPosVisibilityInfo entries, each pairing a
 * list of grid cells with a single PosVisibility value, and the component reads them through the
 * typed Info.
 */
using System;
using System.Collections.Generic;
using MessagePack;

namespace Common
{
    [Serializable]
    public class StageResultPosVisibilityInfo
    {
        /// <summary>
        /// Cells are Pos2d values, so equality and hashing follow Pos2d's X/Y comparison.
        /// </summary>
        public List<Pos2d> PosList = new List<Pos2d>();
        public PosVisibility Visibility;
    }

    [Serializable]
    public class StageResultPosVisibilityComponentInfo : EcComponentInfo
    {
        public List<StageResultPosVisibilityInfo> PosVisibilityInfoList = new List<StageResultPosVisibilityInfo>();
    }

    /// <summary>
    /// 关卡结果-位置可见性：修改地图上一组格子的可见性
    /// </summary>
    [MessagePackObject()]
    public class StageResultPosVisibilityComponent : StageResultComponent<StageResultPosVisibilityComponentInfo>
    {
        public override ushort GetOpCode()
        {
            return 44586;
        }
    }
}
