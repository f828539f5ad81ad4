/*
 * Loads per-class, per-level property tables from the CSV files named in
 * Config/level_prop_files.txt and answers lookups by class id and level. Each listed file is
 * handed to LevelPropSingleParser, and its nested dictionary becomes that file's result. PostParse
 * then merges every file's table into one InfoDict keyed by class id. Lookups work only after
 * PostParse, and a fractional level is served by blending the two neighbouring integer levels.
 */
using Config;
using Config.Parser;
using System.Collections;
using System.Collections.Generic;
using System;

namespace Common
{
    /// <summary>
    /// 修改记录 Config/level_prop.csv 加属性类型需要重新生成xlsx
    /// 点击右键 Tools/BuildTable
    /// </summary>
    [CatalogConfig("Config/level_prop_files.txt", ParsePhase.LANGUAGE)]
    public class LevelPropParser : CatalogParser<Dictionary<int, Dictionary<int, LevelPropInfo>>, CatalogCache<Dictionary<int, Dictionary<int, LevelPropInfo>>>>
    {
        /// <summary>
        /// Maps class id to a table of level to row, and only PostParse fills it. A class id
        /// present in two files makes Add throw during the merge.
        /// </summary>
        private Dictionary<int, Dictionary<int, LevelPropInfo>> InfoDict = new Dictionary<int, Dictionary<int, LevelPropInfo>>();

        /// <summary>
        /// Queues one LevelPropSingleParser run for this file and yields the job. When resumed, the
        /// first intermediate result is cast to the nested table and stored as this file's result.
        /// </summary>
        protected override IEnumerator ParseChildFile(CatalogCache<Dictionary<int, Dictionary<int, LevelPropInfo>>> cache, string file, CatalogChildParseJob<Dictionary<int, Dictionary<int, LevelPropInfo>>> job)
        {
            var single = ConfigManager.Instance.GetParser<LevelPropSingleParser>();
            job.Add(single, file);
            yield return job;

            var result = (Dictionary<int, Dictionary<int, LevelPropInfo>>)job.IntermediateResults[0];
            job.SetResult(result);
            yield break;
        }

        protected override object PostParse(CatalogCache<Dictionary<int, Dictionary<int, LevelPropInfo>>> cache)
        {
            foreach(var dict in cache.Configs)
            {
                foreach(var v in dict)
                {
                    InfoDict.Add(v.Key, v.Value);
                }
            }
            return null;
        }

        /// <summary>
        /// 根据ClassId和Level读取这项属性
        /// </summary>
        /// <param name="classId"></param>
        /// <returns></returns>
        public Dictionary<PropType, int> GetProps(int classId, int level)
        {
            // Returns a copy of the row's property map, so callers can change it without touching
            // the loaded table. An unknown class or level logs an error and returns null.
            Dictionary<int, LevelPropInfo> levelProps;
            if (!InfoDict.TryGetValue(classId, out levelProps))
            {
                LogUtils.Error($"GetProps classId not exist:{classId}");
                return null;
            }
            LevelPropInfo levelProp;
            if (!levelProps.TryGetValue(level, out levelProp))
            {
                LogUtils.Error($"GetProps classId level out of range, classId:{classId} level:{level}");
                return null;
            }
            return new Dictionary<PropType, int>(levelProp.Props);
        }

        public Dictionary<PropType, int> GetProps(int classId, float level)
        {
            // A level less than 0.00001 above an integer counts as that integer, so 3.000001 reads
            // level 3 exactly. Otherwise, for 3.4, floor 3 and ceiling 4 are both looked up, and
            // LerpProps receives the two tables with fraction 0.4.
            int floor = (int)Math.Floor(level);
            if(level - floor < 0.00001f)
            {
                return GetProps(classId, floor);
            }
            int ceiling = (int)Math.Ceiling(level);
            Dictionary<int, LevelPropInfo> levelProps;
            if (!InfoDict.TryGetValue(classId, out levelProps))
            {
                LogUtils.Error($"GetProps classId not exist:{classId}");
                return null;
            }
            LevelPropInfo low;
            levelProps.TryGetValue(floor, out low);
            LevelPropInfo high;
            levelProps.TryGetValue(ceiling, out high);
            if(low == null && high == null)
            {
                LogUtils.Error($"GetProps classId level out of range, classId:{classId} level:{level}");
                return null;
            }
            // If only one neighbouring level exists, its props come back unblended as a copy. For
            // 3.4 with no level 4 row, level 3's values are returned.
            if(low == null)
            {
                return new Dictionary<PropType, int>(high.Props);
            }
            if (high == null)
            {
                return new Dictionary<PropType, int>(low.Props);
            }
            return BattleFormula.LerpProps(low.Props, high.Props, level - floor);
        }

        public int GetProp(int classId, int level, PropType propType)
        {
            // Unlike GetProps, failures return 0 rather than null. A property missing from the row
            // also yields 0, through TryGetValue's default.
            Dictionary<int, LevelPropInfo> levelProps;
            if (!InfoDict.TryGetValue(classId, out levelProps))
            {
                LogUtils.Error($"GetProp classId not exist:{classId}");
                return 0;
            }
            LevelPropInfo levelProp;
            if (!levelProps.TryGetValue(level, out levelProp))
            {
                LogUtils.Error($"GetProp classId level out of range, classId:{classId} level:{level}");
                return 0;
            }
            Int32 prop;
            levelProp.Props.TryGetValue(propType, out prop);
            return prop;
        }
    }
}
