/*
 * Submit behaviour: each configured index has a StageBehSubmitInfo mapping item ids to counts, and
 * the component carrying the list is also an IStageBehStage.
 */
using System;
using System.Collections.Generic;
using MessagePack;

namespace Common
{
    [Serializable]
    public class StageBehSubmitInfo : StageBehInfo
    {
        /// <summary>
        /// 要提交的道具：道具id对数量
        /// </summary>
        public Dictionary<int, int> Items = new Dictionary<int, int>();
    }

    [Serializable]
    public class StageBehSubmitComponentInfo : StageBehaviourComponentInfo
    {
        public List<StageBehSubmitInfo> SubmitInfoList = new List<StageBehSubmitInfo>();

        public override StageBehInfo GetStageBehInfo(int index)
        {
            // Negative or past-the-end indices return null; with one entry, only index 0 yields a
            // StageBehSubmitInfo.
            if (index < 0 || index >= SubmitInfoList.Count)
                return null;
            return SubmitInfoList[index];
        }
    }

    /// <summary>
    /// 行为-提交
    /// </summary>
    [MessagePackObject()]
    public class StageBehSubmitComponent : EcComponent<StageBehSubmitComponentInfo>, IStageBehStage
    {
        public override ushort GetOpCode()
        {
            return 5309;
        }
    }
}
