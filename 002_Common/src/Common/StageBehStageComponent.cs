/*
 * Stage behaviour: the configuration keeps one StageBehStageInfo per configured index with a
 * stage-table id, and the component carrying it is also marked as an IStageBehStage.
 */
using System;
using System.Collections.Generic;
using MessagePack;

namespace Common
{
    [Serializable]
    public class StageBehStageInfo : StageBehInfo
    {
        /// <summary>
        /// 关卡表中的关卡id
        /// </summary>
        public int StageId;
    }

    [Serializable]
    public class StageBehStageComponentInfo : StageBehaviourComponentInfo
    {
        public List<StageBehStageInfo> StageInfoList = new List<StageBehStageInfo>();

        public override StageBehInfo GetStageBehInfo(int index)
        {
            // An out-of-range index, negative or at least the count, returns null; the two Ma
            // subclasses inherit this lookup unchanged.
            if (index < 0 || index >= StageInfoList.Count)
                return null;
            return StageInfoList[index];
        }
    }

    /// <summary>
    /// 行为-关卡
    /// </summary>
    [MessagePackObject()]
    public class StageBehStageComponent : EcComponent<StageBehStageComponentInfo>, IStageBehStage
    {
        public override ushort GetOpCode()
        {
            return 26073;
        }
    }
}
