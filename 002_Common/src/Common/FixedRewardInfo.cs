/*
 * Config row loaded from the fixed reward CSV by KeyCsvParser, keyed by Id. Reward and CanGetTimes
 * are read straight from their columns, and it shares the ItemPartInfo base with EquipInfo and
 * FurnitureInfo.
 */
using System.Collections.Generic;
using MessagePack;
using Config;
using Config.Parser;

#pragma warning disable CS0169 // Field is never used
#pragma warning disable CS8632 // '?' annotation outside a '#nullable' annotation context
#pragma warning disable CS9107 // Parameter is captured into the state of the enclosing type and its value is also passed to the base constructor

namespace Common
{
    [ConfigAttribute("Config/fixed_reward.csv", typeof(KeyCsvParser<,>), ParsePhase.Config)]
    public class FixedRewardInfo : ItemPartInfo, IConfig
    {
        [CsvKeyAttribute]
        public int Id;
        [CsvColumnAttribute]
        public Dictionary<int, int> Reward;
        [CsvColumnAttribute]
        public int CanGetTimes;
    }
}
