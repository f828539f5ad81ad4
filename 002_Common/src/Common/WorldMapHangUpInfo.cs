/*
 * Hang-up reward rows are keyed first by map Index and then by Progress. PostParse folds each
 * row's six id/count column pairs into HangUpReward. GetByIndex returns all progress rows of one
 * map, keyed by Progress, which WorldMapInfo scans for the right tier.
 */
using Config;
using Config.Parser;
using System;
using System.Collections.Generic;

namespace Common
{
    [Config(@"Config/map_world_hang_up.csv", typeof(DoubleKeyCsvParser<,,>), ParsePhase.PostParse)]
    public class WorldMapHangUpInfo : IConfig
    {
        /// <summary>
        /// Not read from the CSV; it is built by PostParse from the RewardId/RewardCount columns.
        /// </summary>
        public Dictionary<int, float> HangUpReward;
        [CsvKey]
        public int Index;
        /// <summary>
        /// Second key: rows of one Index are told apart by Progress.
        /// </summary>
        [ExtraCsvKey]
        public int Progress;
        [CsvColumn]
        public int RewardId1;
        [CsvColumn]
        public float RewardCount1;
        [CsvColumn]
        public int RewardId2;
        [CsvColumn]
        public float RewardCount2;
        [CsvColumn]
        public int RewardId3;
        [CsvColumn]
        public float RewardCount3;
        [CsvColumn]
        public int RewardId4;
        [CsvColumn]
        public float RewardCount4;
        [CsvColumn]
        public int RewardId5;
        [CsvColumn]
        public float RewardCount5;
        [CsvColumn]
        public int RewardId6;
        [CsvColumn]
        public float RewardCount6;
    }

    public class WorldMapHangUpInfoParser : DoubleKeyCsvParser<WorldMapHangUpInfo, int, int, WorldMapHangUpInfoDeserializer>
    {
        protected override void PostParse(Dictionary<int, Dictionary<int, WorldMapHangUpInfo>> configs)
        {
            base.PostParse(configs);
            foreach (var kv in configs)
            {
                foreach (var kv1 in kv.Value)
                {
                    var info = kv1.Value;
                    // Only pairs with a positive count are added; for example, RewardCount3 = 0
                    // leaves out RewardId3. Dictionary.Add throws on a repeated key, so two
                    // positive pairs in one row need distinct reward ids.
                    info.HangUpReward = new Dictionary<int, float>();
                    if (info.RewardCount1 > 0)
                        info.HangUpReward.Add(info.RewardId1, info.RewardCount1);
                    if (info.RewardCount2 > 0)
                        info.HangUpReward.Add(info.RewardId2, info.RewardCount2);
                    if (info.RewardCount3 > 0)
                        info.HangUpReward.Add(info.RewardId3, info.RewardCount3);
                    if (info.RewardCount4 > 0)
                        info.HangUpReward.Add(info.RewardId4, info.RewardCount4);
                    if (info.RewardCount5 > 0)
                        info.HangUpReward.Add(info.RewardId5, info.RewardCount5);
                    if (info.RewardCount6 > 0)
                        info.HangUpReward.Add(info.RewardId6, info.RewardCount6);
                }
            }
        }

        /// <summary>
        /// Returns the map's rows keyed by Progress, or null if the map has none.
        /// </summary>
        public Dictionary<int, WorldMapHangUpInfo> GetByIndex(int index)
        {
            Dictionary<int, WorldMapHangUpInfo> dict;
            configs.TryGetValue(index, out dict);
            return dict;
        }
    }
}
