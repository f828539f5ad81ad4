/*
 * Maps a reward rule id plus a level to the rule id to use, from rows of
 * Config/reward_rule_level.csv keyed by Id and Level. PostParse regroups the double-keyed rows
 * into one list per Id, sorted by Level. GetLowerInfo binary-searches that list for the last row
 * whose Level is at or below the requested level.
 */
using Config;
using Config.Parser;
using System;
using System.Collections.Generic;

namespace Common
{
    /// <summary>
    /// 修改记录 Config/reward_rule_level.csv
    /// id         算法的ID         随机规则ID
    /// level         开始使用的等级
    /// reward_rule_id    规则id
    /// </summary>
    [Config("Config/reward_rule_level.csv", typeof(DoubleKeyCsvParser<,,>))]
    public class RewardRuleLevelInfo:IConfig
    {
        [CsvKey]
        public int Id;
        [ExtraCsvKey]
        public int Level;
        [CsvColumn]
        public int RewardRuleId;
    }

    public class RewardRuleLevelInfoParser : DoubleKeyCsvParser<RewardRuleLevelInfo, int, int, RewardRuleLevelInfoDeserializer>
    {
        private Dictionary<int, List<RewardRuleLevelInfo>> InfoDict = new Dictionary<int, List<RewardRuleLevelInfo>>();

        protected override void PostParse(Dictionary<int, Dictionary<int, RewardRuleLevelInfo>> configs)
        {
            base.PostParse(configs);
            foreach (KeyValuePair<int, Dictionary<int, RewardRuleLevelInfo>> pair in configs)
            {
                List<RewardRuleLevelInfo> rewardRuleLevelInfo;
                if (!InfoDict.TryGetValue(pair.Key, out rewardRuleLevelInfo))
                {
                    rewardRuleLevelInfo = new List<RewardRuleLevelInfo>();
                    InfoDict.Add(pair.Key, rewardRuleLevelInfo);
                }
                foreach (var ruleInfo in pair.Value)
                {
                    rewardRuleLevelInfo.Add(ruleInfo.Value);
                }
                rewardRuleLevelInfo.Sort((RewardRuleLevelInfo x, RewardRuleLevelInfo y) => { return x.Level - y.Level; });
            }
        }

        private RewardRuleLevelInfo GetLowerInfo(int id, int level)
        {
            List<RewardRuleLevelInfo> rewardRuleLevelInfo;
            if (!InfoDict.TryGetValue(id, out rewardRuleLevelInfo) || rewardRuleLevelInfo.Count == 0)
            {
                return null;
            }
            RewardRuleLevelInfo result = null;
            int low = 0;
            int high = rewardRuleLevelInfo.Count - 1;
            // With levels 1, 10 and 20 and a requested level of 15: middle 1 (10 <= 15) records
            // the 10 row and moves low to 2; middle 2 (20 > 15) moves high to 1, and the search
            // ends with the 10 row. A level of 0 records nothing, so the result is null.
            while (low <= high)
            {
                int middle = (low + high) / 2;
                if (rewardRuleLevelInfo[middle].Level <= level)
                {
                    low = middle + 1;
                    result = rewardRuleLevelInfo[middle];
                }
                else
                {
                    high = middle - 1;
                }
            }
            return result;
        }

        public int GetRuleId(int id, int level)
        {
            // Negative levels, unknown ids and levels below every row all return id unchanged, so
            // the result can be used directly as a RewardRuleInfo key.
            if (level >= 0)
            {
                var info = GetLowerInfo(id, level);
                if (info != null)
                {
                    return info.RewardRuleId;
                }
            }
            return id;
        }
    }
}
