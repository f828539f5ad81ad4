/*
 * Declares one row of Config/reward_config.csv for KeyCsvParser: an integer Id key and a Reward
 * dictionary of integer keys to integer values.
 */
using Config;
using Config.Parser;
using System.Collections.Generic;

namespace Common
{
    /// <summary>
    /// 修改记录 Config/reward_config.csv
    /// 每列支持list类型，通过逗号分割多个值，同时可指定数量，如101-100-5 代表在id=101，count = 100,weight 5, count不指定默认为1
    /// </summary>
    [Config("Config/reward_config.csv", typeof(KeyCsvParser<,>))]
    public class RewardConfigInfo : IConfig
    {
        [CsvKey]
        public int Id;
        [CsvColumn]
        public Dictionary<int, int> Reward;
    }
}
