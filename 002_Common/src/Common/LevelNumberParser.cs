/*
 * Reads a per-level number table into NumDict, one float list per numeric column header with the
 * level column skipped. Values are parsed with the invariant culture, so a dot is the decimal
 * separator on any machine locale. GetNumber looks a value up by curve id and level.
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
    [RawCsvConfigAttribute("Config/level_number.csv", ParsePhase.Config)]
    public class LevelNumberParser : RawCsvParser
    {
        private Dictionary<int, List<float>> NumDict = new Dictionary<int, List<float>>();

        protected override object ProcessCsv(string[] columnNames, string[][] config)
        {
            foreach (var line in config)
            {
                for (int i = 0; i < line.Length; i++)
                {
                    if (columnNames[i].Equals("level"))
                    {
                        continue;
                    }
                    int id = int.Parse(columnNames[i]);
                    float num = float.Parse(line[i], System.Globalization.CultureInfo.InvariantCulture);
                    if (!NumDict.TryGetValue(id, out List<float> list))
                    {
                        list = new List<float>();
                        NumDict.Add(id, list);
                    }
                    list.Add(num);
                }
            }
            return null;
        }
        /// <summary>
        /// Unlike LevelExpParser.GetExp, level is a 0-based index and is clamped; e.g. level 7 on a
        /// 5-entry list returns index 4 and a negative level returns index 0. An unknown id returns
        /// -1.
        /// </summary>
        public float GetNumber(int id, int level)
        {
            if (!NumDict.TryGetValue(id, out List<float> list))
            {
                return -1;
            }
            if (level < 0)
            {
                return list[0];
            }
            if (level >= list.Count)
            {
                return list[list.Count - 1];
            }
            return list[level];
        }
    }
}
