/*
 * Loads reward rules from Config/reward_rule.csv, builds a weighted selector for each rule after
 * parsing, and logs rows whose parallel lists differ in length. Get(id, level) first maps the id
 * through RewardRuleLevelInfoParser, so the level can select a different rule.
 * GetRewardDictByRuleList folds a list of rules into one dictionary of item id to count.
 */
using Config;
using Config.Parser;
using System.Collections.Generic;
namespace Common
{
    /// <summary>
    /// 修改记录 Config/reward_rule.csv
    /// id         算法的ID         随机规则ID
    /// percent    比例             对id_list随机几个元素,小于0代表确定抽取几个
    /// id_list    id列表           支持融合道具，触发权重=>id=权重
    /// weight_list 权重表          根据抽取几个元素循环从weightList读取
    /// count_list  数量表          和id_list对应
    /// level_count_id, 数量读表可以关联到level_number表上，通过 等级计算出对应级别的Count
    /// </summary>
    [Config("Config/reward_rule.csv", typeof(KeyCsvParser<,>))]
    public class RewardRuleInfo : IConfig
    {
        [CsvKey]
        public int Id;
        [CsvColumn]
        public float Percent;
        [CsvColumn]
        public List<int> IdList;
        [CsvColumn]
        public List<int> WeightList;
        [CsvColumn]
        public List<float> CountList;
        [CsvColumn]
        public List<int> LevelCountId;
        [CsvColumn]
        public List<int> IndexMininum;     // 索引位置的最小值
        [CsvColumn]
        public Dictionary<Quality, int> QualityMininum; //品质的最小值
        [CsvColumn]
        public int PercentMininum;     //叠加的最小值
        /// <summary>
        /// Not a CSV column; PostParse builds it from IdList and WeightList.
        /// </summary>
        public WeightRandomSelector Selector;
    }

    public class RewardRuleInfoParser : KeyCsvParser<RewardRuleInfo, int, RewardRuleInfoDeserializer>
    {
        public override void PostParse()
        {
            base.PostParse();
            foreach (var item in configs)
            {
                var info = item.Value;
                info.Selector = new WeightRandomSelector(info.IdList, info.WeightList);
            }
        }

        /// <summary>
        /// Mismatches are only logged, not thrown, so loading continues. LevelCountId and
        /// IndexMininum may be empty, but CountList must exist and match IdList in length.
        /// </summary>
        public override void Validate()
        {
            base.Validate();
            foreach (var item in configs)
            {
                var info = item.Value;
                if (info.IdList.Count != info.WeightList.Count)
                {
                    LogUtils.Error("{0}:id_list与weight_list的个数不一致", info.Id);
                }

                if (info.LevelCountId != null && info.LevelCountId.Count > 0 && info.LevelCountId.Count != info.IdList.Count)
                {
                    LogUtils.Error("{0}:id_list与LevelCountId的个数不一致", info.Id);
                }

                if (info.CountList == null || info.IdList.Count != info.CountList.Count)
                {
                    LogUtils.Error("{0}:id_list与count_list的个数不一致", info.Id);
                }

                if (info.IndexMininum != null && info.IndexMininum.Count != 0 && info.IdList.Count != info.IndexMininum.Count)
                {
                    LogUtils.Error("{0}:id_list与index_mininum的个数不一致", info.Id);
                }
            }
        }


        /// <summary>
        /// A negative level leaves id unchanged. Otherwise the level table can substitute another
        /// rule id before the lookup.
        /// </summary>
        public RewardRuleInfo Get(int id, int level)
        {
            id = ConfigManager.Instance.GetParser<RewardRuleLevelInfoParser>().GetRuleId(id, level);
            return Get(id);
        }
        /// <summary>
        /// 这是根据rewardRule 达成规则的一组奖励，经常用在活动达成的途中获取奖励
        /// </summary>
        /// <param name="ruleList"></param>
        /// <returns></returns>
        public Dictionary<int, int> GetRewardDictByRuleList(List<int> ruleList, int level = -1)
        {
            Dictionary<int, int> rewards = new Dictionary<int, int>();
            // A null ruleList returns the empty dictionary, and rule ids that resolve to no rule
            // are skipped.
            if (ruleList == null)
            {
                return rewards;
            }
            foreach (int ruleId in ruleList)
            {
                RewardRuleInfo ruleInfo = Get(ruleId, level);
                if (ruleInfo != null)
                {
                    foreach (int id in ruleInfo.IdList)
                    {
                        // Only a rule with exactly one count and Percent exactly 1 gives fixed
                        // amounts, and that single count applies to every id. IdList 101,102 with
                        // CountList 5 gives 5 of each. With LevelCountId 7, the count becomes 5
                        // times LevelNumberParser's number for id 7 at the level, using level 0
                        // when the level is negative.
                        if (ruleInfo.CountList.Count == 1 && ruleInfo.Percent == 1f)
                        {
                            float count = ruleInfo.CountList[0];
                            if (ruleInfo.LevelCountId != null && ruleInfo.LevelCountId.Count > 0)
                            {
                                count *= ConfigManager.Instance.GetParser<LevelNumberParser>().GetNumber(ruleInfo.LevelCountId[0], level < 0 ? 0 : level);
                            }
                            // Counts for an item id given by several rules are summed.
                            int old;
                            rewards.TryGetValue(id, out old);
                            // The float count is truncated toward zero when stored, so 2.7 adds 2.
                            rewards[id] = old + (int)count;
                        }
                        else
                        {
                            // Ids from all other rules are listed with count 0, and a sum already
                            // recorded for that id is left intact.
                            if (!rewards.ContainsKey(id))
                            {
                                rewards.Add(id, 0);
                            }
                        }
                    }
                }
            }
            return rewards;
        }
    }
}
