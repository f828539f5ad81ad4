/*
 * Award result. Its Info holds a list of StageResultAwardInfo entries, and each entry carries its
 * own list of award rule ids.
 */
using System;
using System.Collections.Generic;
using MessagePack;

namespace Common
{
    [Serializable]
    public class StageResultAwardInfo
    {
        /// <summary>
        /// 奖励规则id，按关卡等级计算奖励
        /// </summary>
        public List<int> Awards = new List<int>();
    }

    [Serializable]
    public class StageResultAwardComponentInfo : EcComponentInfo
    {
        /// <summary>
        /// Entries are StageResultAwardInfo, each with an independent Awards list.
        /// </summary>
        public List<StageResultAwardInfo> AwardInfoList = new List<StageResultAwardInfo>();
    }

    /// <summary>
    /// 关卡结果-奖励，发给玩家，由服务器发放
    /// </summary>
    [MessagePackObject()]
    public class StageResultAwardComponent : StageResultComponent<StageResultAwardComponentInfo>
    {
        public override ushort GetOpCode()
        {
            return 55757;
        }
    }
}
