/*
 * Reads a level-by-column exp table. Each column header other than "level" is a numeric curve id,
 * and each row appends one level's threshold to every such curve. GetExp reads a curve by level,
 * the GetLevelUpExp overloads subtract two readings, and CalcLevelByExp binary-searches a curve to
 * turn total exp back into a level.
 */
using System.Collections.Generic;
using MessagePack;
using System;
using Config;
using Config.Parser;

#pragma warning disable CS0169 // Field is never used
#pragma warning disable CS8632 // '?' annotation outside a '#nullable' annotation context
#pragma warning disable CS9107 // Parameter is captured into the state of the enclosing type and its value is also passed to the base constructor

namespace Common
{
    [RawCsvConfigAttribute("Config/level_exp.csv", ParsePhase.Config)]
    public class LevelExpParser : RawCsvParser
    {
        /// <summary>
        /// Curve ids matching numeric column headers in the CSV; PLAYER_EQUIP_LEVEL_UP_ID is the
        /// curve ItemParamEquip and SplitItem read.
        /// </summary>
        public const int PLAYER_LEVEL_UP_ID = 1;
        public const int PLAYER_SKILL_LEVEL_UP_ID = 2;
        public const int PLAYER_EQUIP_LEVEL_UP_ID = 3;

        private Dictionary<int, List<int>> ExpDict = new Dictionary<int, List<int>>();

        protected override object ProcessCsv(string[] columnNames, string[][] config)
        {
            foreach (var line in config)
            {
                for (int i = 0; i < line.Length; i++)
                {
                    // Columns are matched by position, so the level column is skipped by its
                    // header, and list index 0 holds level 1.
                    if (columnNames[i].Equals("level"))
                    {
                        continue;
                    }
                    int id = int.Parse(columnNames[i]);
                    int exp = int.Parse(line[i]);
                    if (!ExpDict.TryGetValue(id, out List<int> expList))
                    {
                        expList = new List<int>();
                        ExpDict.Add(id, expList);
                    }
                    expList.Add(exp);
                }
            }
            return null;
        }
        /// <summary>
        /// An unknown curve or a level past the table gives int.MaxValue, and level 0 or below
        /// gives 0; e.g. on a 5-level curve, GetLevelUpExp(id, 5) is int.MaxValue minus the level 5
        /// value.
        /// </summary>
        public int GetExp(int id, int level)
        {
            if (!ExpDict.TryGetValue(id, out List<int> list))
            {
                return int.MaxValue;
            }
            if (level <= 0)
            {
                return 0;
            }
            if (level - 1 >= list.Count)
            {
                return int.MaxValue;
            }
            return list[level - 1];
        }

        public int GetLevelUpExp(int id, int level)
        {
            return GetExp(id, level + 1) - GetExp(id, level);
        }

        public int GetLevelUpExp(int id, int fromLevel, int toLevel)
        {
            return GetExp(id, toLevel) - GetExp(id, fromLevel);
        }

        public int CalcLevelByExp(int id, int exp)
        {
            ExpDict.TryGetValue(id, out List<int> expList);
            if (expList == null || expList.Count == 0)
            {
                return 0;
            }
            // Finds the last index whose value is at most exp and returns it as a 1-based level;
            // e.g. values 0, 100 and 300 with exp 150 give index 1, level 2. Exp below the first
            // value still returns 1.
            int left = 0;
            int right = expList.Count - 1;
            int mid;
            int level = 0;
            while (left <= right)
            {
                mid = left + (right - left) / 2;
                if (expList[mid] <= exp)
                {
                    level = mid;
                    left = mid + 1; // 向右继续寻找
                }
                else
                {
                    right = mid - 1; // 向左继续寻找
                }
            }
            return level + 1;
        }
    }
}
