/*
 * World map rows carry a class id and progress rewards. GetHangUpReward looks up the map's hang-up
 * tiers in WorldMapHangUpInfoParser. The parser keeps the maps sorted by Index and records the
 * highest Index.
 */
using Config;
using Config.Parser;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Common
{
    [Config(@"Config/map_world.csv", typeof(KeyCsvParser<,>), ParsePhase.PostParse)]
    public class WorldMapInfo : IConfig
    {
        [CsvKey]
        public int Index;
        [CsvColumn]
        public int ClassId;
        [CsvColumn]
        public Dictionary<int, int> ProgressReward;

        /// <summary>
        /// Returns the HangUpReward of the row with the highest Progress not above progress. For
        /// example, with rows at 0, 10 and 20, progress 15 gives the row at 10; progress below
        /// every row gives null.
        /// </summary>
        public Dictionary<int, float> GetHangUpReward(int progress)
        {
            Dictionary<int, float> dict = null;
            var parser = ConfigManager.Instance.GetParser<WorldMapHangUpInfoParser>();
            // Starting at -1 lets a row with Progress 0 qualify.
            int hightProgress = -1;
            // GetByIndex returns null for a map with no rows.
            var rows = parser.GetByIndex(Index);
            if (rows == null)
                return dict;
            foreach (var kv in rows)
            {
                if (kv.Value.Progress > hightProgress && kv.Value.Progress <= progress)
                {
                    dict = kv.Value.HangUpReward;
                    hightProgress = kv.Value.Progress;
                }
            }
            return dict;
        }
    }

    public class WorldMapInfoParser : KeyCsvParser<WorldMapInfo, int, WorldMapInfoDeserializer>
    {
        /// <summary>
        /// Filled and sorted by ascending Index in PostParse; GetIndexByClassId scans it in that
        /// order.
        /// </summary>
        public List<WorldMapInfo> SortedInfo = new List<WorldMapInfo>();
        public int MaxMapIndex;
        public override void PostParse()
        {
            base.PostParse();
            var parser = Config.ConfigManager.Instance.GetParser<WorldMapHangUpInfoParser>();
            // Stays -1 when there are no map rows.
            MaxMapIndex = -1;
            foreach (var kv in configs)
            {
                var info = kv.Value;
                SortedInfo.Add(kv.Value);
                MaxMapIndex = Math.Max(MaxMapIndex, info.Index);
            }
            SortedInfo.Sort((WorldMapInfo x, WorldMapInfo y) => { return x.Index - y.Index; });
        }

        /// <summary>
        /// Returns the Index of the lowest-indexed map with that ClassId, or -1 when none matches.
        /// </summary>
        public int GetIndexByClassId(int mapClassId)
        {
            foreach (var info in SortedInfo)
            {
                if (info.ClassId == mapClassId)
                    return info.Index;
            }
            return -1;
        }
    }
}
