/*
 * Each stage_monster_array row is one spawn slot of a layout (ArrayId), giving its catalog, group,
 * position, direction, level bonus and faction. PostParse indexes rows by layout and sorts each
 * layout by GroupId. It also builds lookups from row count to layouts, from layout to catalog, and
 * from layout to distinct group count. Three generators turn a layout into GameMonsterInfo
 * entries. GenerateByArrayId fills groups from a caller list, and GenerateByMonsters picks a
 * random layout of matching size and catalog. Generate also draws monsters by array type through a
 * random condition row.
 */
using Config;
using Config.Parser;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Common
{
    [Config(@"Config/stage_monster_array.csv", typeof(CsvParser<,>), ParsePhase.PostParse)]
    public class StageMonsterArrayInfo : IConfig
    {
        [CsvColumn]
        public int Catalog;
        [CsvColumn]
        public int ArrayId;
        [CsvColumn]
        public int GroupId;
        [CsvColumn]
        public int PosX;
        [CsvColumn]
        public int PosY;
        [CsvColumn]
        public Direction Rot;
        [CsvColumn]
        public float LevelAdd;
        [CsvColumn]
        public int Faction;
    }

    public class StageMonsterArrayInfoParser : CsvParser<StageMonsterArrayInfo, StageMonsterArrayInfoDeserializer>
    {
        /// <summary>
        /// Set in PostParse and read by Generate and GetCondition, so both are null until PostParse
        /// has run.
        /// </summary>
        private StageMonsterArrayMonsterInfoParser Parser;
        private StageMonsterArrayConditionInfoParser ConditionParser;

        protected override void PostParse(StageMonsterArrayInfo[] configs)
        {
            base.PostParse(configs);

            Parser = ConfigManager.Instance.GetParser<StageMonsterArrayMonsterInfoParser>();
            ConditionParser = ConfigManager.Instance.GetParser<StageMonsterArrayConditionInfoParser>();

            // These two lookups are rebuilt from scratch; ArrayId2Catalog and ArrayId2GroupCount
            // are assigned key by key instead of cleared.
            InfoDict.Clear();
            Count2ArrayListDict.Clear();
            foreach (var info in configs)
            {
                List<StageMonsterArrayInfo> list;
                if (!InfoDict.TryGetValue(info.ArrayId, out list))
                {
                    list = new List<StageMonsterArrayInfo>();
                    InfoDict.Add(info.ArrayId, list);
                }
                list.Add(info);
                // If rows of one layout disagree on Catalog, the last row read sets the layout's
                // catalog.
                ArrayId2Catalog[info.ArrayId] = info.Catalog;
            }
            foreach (var kv in InfoDict)
            {
                // Sorting makes rows of one group adjacent, which the group-change walk in
                // GenerateByMonsters depends on.
                kv.Value.Sort((x, y) =>
                {
                    return x.GroupId - y.GroupId;
                });
            }
            // The key is the layout's row count (spawn slots), not its group count. For example, a
            // layout with rows in groups 1, 1 and 2 is listed under 3.
            foreach (var kv in InfoDict)
            {
                List<int> list;
                if (!Count2ArrayListDict.TryGetValue(kv.Value.Count, out list))
                {
                    list = new List<int>();
                    Count2ArrayListDict.Add(kv.Value.Count, list);
                }
                list.Add(kv.Key);
            }

            // One set is reused across layouts and cleared for each, so the count stored is per
            // layout.
            var hashset = new HashSet<int>();
            foreach (var kv in InfoDict)
            {
                hashset.Clear();
                foreach (var info in kv.Value)
                {
                    if (!hashset.Contains(info.GroupId))
                        hashset.Add(info.GroupId);
                }
                // kv.Value[0].ArrayId equals kv.Key, since every row in a list shares its layout
                // id.
                ArrayId2GroupCount[kv.Value[0].ArrayId] = hashset.Count;
            }
        }

        /// <summary>
        /// Layout id to its rows, sorted by GroupId after PostParse.
        /// </summary>
        private Dictionary<int, List<StageMonsterArrayInfo>> InfoDict = new Dictionary<int, List<StageMonsterArrayInfo>>();
        /// <summary>
        /// Row count to the ids of layouts with exactly that many rows.
        /// </summary>
        private Dictionary<int, List<int>> Count2ArrayListDict = new Dictionary<int, List<int>>();
        private Dictionary<int, List<int>> Level2UnlockMonsterList = new Dictionary<int, List<int>>();
        private Dictionary<int, int> ArrayId2Catalog = new Dictionary<int, int>();
        /// <summary>
        /// Layout id to the number of distinct GroupIds among its rows.
        /// </summary>
        private Dictionary<int, int> ArrayId2GroupCount = new Dictionary<int, int>();

        /// <summary>
        /// Returns an empty list for an unknown layout. Otherwise it walks row indexes 0 up to
        /// monsters.Count - 1, so at most monsters.Count entries result.
        /// </summary>
        public List<GameMonsterInfo> GenerateByArrayId(List<int> monsters, int arrayId)
        {
            List<GameMonsterInfo> list = new List<GameMonsterInfo>();
            List<StageMonsterArrayInfo> arrayList;
            if (!InfoDict.TryGetValue(arrayId, out arrayList))
                return list;

            for (int i = 0; i < monsters.Count; ++i)
            {
                try
                {
                    // GroupId works as a 1-based index into monsters: a row of group 2 takes
                    // monsters[1]. If the row index or that lookup falls outside its list, the
                    // exception is logged, the row is skipped, and the loop continues.
                    list.Add(new GameMonsterInfo
                    {
                        Id = monsters[arrayList[i].GroupId - 1],
                        Pos = new Pos2d { X = arrayList[i].PosX, Y = arrayList[i].PosY },
                        Rot = arrayList[i].Rot,
                        LevelAdd = arrayList[i].LevelAdd,
                        Faction = arrayList[i].Faction,
                    });
                }
                catch (Exception ex)
                {
                    LogUtils.Exception(ex, $"monster array cfg exception, monsters:{JsonUtils.ToJson(monsters)} arrayId:{arrayId}");
                }
            }

            return list;
        }

        /// <summary>
        /// monsterCount selects layouts by row count, and monsters must hold one id per distinct
        /// group. Returns an empty list when no layout meets the count, the catalogs and the group
        /// count.
        /// </summary>
        public List<GameMonsterInfo> GenerateByMonsters(List<int> monsters, int monsterCount, List<int> catalogs)
        {
            List<GameMonsterInfo> list = new List<GameMonsterInfo>();
            List<int> arrayList;
            if (!Count2ArrayListDict.TryGetValue(monsterCount, out arrayList))
                return list;

            var fliterList = FliterByCatalogs(arrayList, catalogs);
            // Keeps only layouts whose distinct group count equals monsters.Count, so groupIndex
            // below stays within monsters.
            fliterList = fliterList.Where(id => GetGroupCount(id) == monsters.Count).ToList();
            if (fliterList.Count == 0)
                return list;

            // Picks a random layout among those left.
            var arrayId = fliterList[RandomUtils.Range(0, fliterList.Count)];
            var arrayInfoList = InfoDict[arrayId];
            // groupIndex advances each time GroupId changes in the sorted rows, so the nth
            // distinct group takes monsters[n] whatever its GroupId values. For example, groups 1,
            // 1, 3 give indexes 0, 0, 1.
            int groupIndex = 0;
            for (int i = 0; i < arrayInfoList.Count; ++i)
            {
                if (i > 0 && arrayInfoList[i - 1].GroupId != arrayInfoList[i].GroupId)
                {
                    groupIndex++;
                }

                list.Add(new GameMonsterInfo
                {
                    Id = monsters[groupIndex],
                    Pos = new Pos2d { X = arrayInfoList[i].PosX, Y = arrayInfoList[i].PosY },
                    Rot = arrayInfoList[i].Rot,
                    LevelAdd = arrayInfoList[i].LevelAdd,
                    Faction = arrayInfoList[i].Faction,
                });
            }

            return list;
        }

        /// <summary>
        /// Unlike GenerateByMonsters, monsters here is a pool bucketed by array type, and the group
        /// count is checked later by GetCondition. Returns an empty list when no layout has
        /// monsterCount rows, none matches the catalogs, or no condition fits.
        /// </summary>
        public List<GameMonsterInfo> Generate(List<int> monsters, int monsterCount, List<int> catalogs)
        {
            List<GameMonsterInfo> list = new List<GameMonsterInfo>();
            List<int> arrayList;
            if (!Count2ArrayListDict.TryGetValue(monsterCount, out arrayList))
                return list;

            var monsterType2ListDict = new Dictionary<MonsterArrayType, List<int>>();
            // Buckets the pool by each monster's MonsterArrayType, read from the array monster
            // config.
            foreach (var monsterId in monsters)
            {
                var monsterCfg = Parser.Get(monsterId);
                var monsterArrayType = monsterCfg.MonsterArrayType;
                List<int> monsterArray;
                if (!monsterType2ListDict.TryGetValue(monsterArrayType, out monsterArray))
                {
                    monsterArray = new List<int>();
                    monsterType2ListDict.Add(monsterArrayType, monsterArray);
                }
                monsterArray.Add(monsterId);
            }

            // The group count of the layout chosen here is not filtered; GetCondition rejects a
            // layout whose groups the pool's types cannot cover.
            var fliterList = FliterByCatalogs(arrayList, catalogs);
            if (fliterList.Count == 0)
                return list;

            var arrayId = fliterList[RandomUtils.Range(0, fliterList.Count)];
            var condition = GetCondition(monsterType2ListDict, arrayId);
            if (condition == null)
                return list;
            var arrayInfoList = InfoDict[arrayId];

            // Maps GroupId to the monster drawn for it, so every row of one group spawns the same
            // monster.
            var dict = new Dictionary<int, int>();
            foreach (var info in arrayInfoList)
            {
                int monsterId;
                if (!dict.TryGetValue(info.GroupId, out monsterId))
                {
                    // GroupId is used as the condition slot. For example, if Type2 is B, every row
                    // of group 2 uses one id drawn at random from the pool's monsters of type B.
                    MonsterArrayType monsterArrayType = condition.GetArrayType(info.GroupId);
                    var monsterArray = monsterType2ListDict[monsterArrayType];
                    monsterId = monsterArray[RandomUtils.Range(0, monsterArray.Count)];
                    dict.Add(info.GroupId, monsterId);
                }
                list.Add(new GameMonsterInfo
                {
                    Id = monsterId,
                    Pos = new Pos2d { X = info.PosX, Y = info.PosY },
                    Rot = info.Rot,
                    LevelAdd = info.LevelAdd,
                    Faction = info.Faction,
                });
            }

            return list;
        }

        /// <summary>
        /// Falls back to 0 for a layout missing from the lookup.
        /// </summary>
        private int GetGroupCount(int arrayId)
        {
            int count;
            ArrayId2GroupCount.TryGetValue(arrayId, out count);
            return count;
        }
        /// <summary>
        /// Keeps the input order, and keeps only layouts whose catalog appears in catalogs.
        /// </summary>
        private List<int> FliterByCatalogs(List<int> arrayIds, List<int> catalogs)
        {
            List<int> list = new List<int>();
            foreach (var arrayId in arrayIds)
            {
                var catalog = ArrayId2Catalog[arrayId];
                if (catalogs.Contains(catalog))
                    list.Add(arrayId);
            }
            return list;
        }

        /// <summary>
        /// Picks at random among condition rows that fill exactly as many type slots as the layout
        /// has groups, all of them types present in the monsters. If none fits, null is returned; a
        /// layout of more than three groups never fits.
        /// </summary>
        private StageMonsterArrayConditionInfo GetCondition(Dictionary<MonsterArrayType, List<int>> monsterType2ListDict, int arrayId)
        {
            // Counts distinct groups the same way PostParse does for ArrayId2GroupCount.
            var arrayInfoList = InfoDict[arrayId];
            var hashSet = new HashSet<int>();
            foreach (var arrayInfo in arrayInfoList)
            {
                if (!hashSet.Contains(arrayInfo.GroupId))
                {
                    hashSet.Add(arrayInfo.GroupId);
                }
            }
            var monsterCountInArray = hashSet.Count;
            var fit = new List<int>();
            foreach (var condition in ConditionParser.GetAll())
            {
                switch (monsterCountInArray)
                {
                    case 1:
                        // A zero type marks an unused slot. A one-group layout needs Type1 filled
                        // from the pool and the other two slots empty.
                        if (condition.Type2 != 0 || condition.Type3 != 0 || !monsterType2ListDict.ContainsKey(condition.Type1))
                            continue;

                        fit.Add(condition.Id);
                        break;
                    case 2:
                        // A two-group layout needs Type1 and Type2 both present in the pool and
                        // Type3 empty; Type1 itself is not checked against zero.
                        if (condition.Type2 == 0 || condition.Type3 != 0 || !monsterType2ListDict.ContainsKey(condition.Type1) || !monsterType2ListDict.ContainsKey(condition.Type2))
                            continue;

                        fit.Add(condition.Id);
                        break;
                    case 3:
                        // A three-group layout needs all three slots set, each a type present in
                        // the pool.
                        if (condition.Type2 == 0 || condition.Type3 == 0 || !monsterType2ListDict.ContainsKey(condition.Type1) || !monsterType2ListDict.ContainsKey(condition.Type2) || !monsterType2ListDict.ContainsKey(condition.Type3))
                            continue;

                        fit.Add(condition.Id);
                        break;
                }
            }

            if (fit.Count == 0)
                return null;
            return ConditionParser.Get(fit[RandomUtils.Range(0, fit.Count)]);
        }
    }
}
