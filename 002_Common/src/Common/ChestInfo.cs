/*
 * Holds one chest row from a CSV table, keyed by the item class id it belongs to. ChestInfoParser
 * links it to the matching item row.
 */
using System.Collections.Generic;
using Config;
using Config.Parser;

namespace Common
{
    [ConfigAttribute("Config/chest.csv", typeof(KeyCsvParser<,>), ParsePhase.PlayerInitialize)]
    public class ChestInfo : ItemPartInfo, IConfig
    {
        [CsvKey]
        public int ClassId;
        [CsvColumn]
        public bool AutoOpen;
        [CsvColumn]
        public List<int> RewardRules;
        [CsvColumn]
        public Dictionary<int, int> Rewards;
        [CsvColumn]
        public List<int> OpenCounts;
    }
}
