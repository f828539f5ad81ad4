/*
 * Reads furniture level-up rows from a CSV table into HomeFurnitureLevelUpInfo objects, grouped by
 * ClassId and then Level. Initialize must be called with the header row first, because Process
 * indexes each row through the positions it stores.
 */
using System;
using System.Collections.Generic;
using Config;
using Config.Helper;
using Config.Parser;
using UnityEngine;

namespace Common
    {
    public class HomeFurnitureLevelUpInfoDeserializer : DoubleKeyCsvDeserializer<HomeFurnitureLevelUpInfo, Int32, Int32>
    {
        int[] indices;
    
        public override void Initialize(String[] columnNames)
        {
            // The slot order matches Process: 0 is ClassId, 1 is Level and 2 is LevelUpCost.
            indices = new Int32[3];
            indices[0] = Array.IndexOf(columnNames, "ClassId");
            if (indices[0] == -1)
                Log.Warn("类{0}的成员{1}在配置表中没有对应的列", typeof (HomeFurnitureLevelUpInfo), "ClassId");
            indices[1] = Array.IndexOf(columnNames, "Level");
            if (indices[1] == -1)
                Log.Warn("类{0}的成员{1}在配置表中没有对应的列", typeof (HomeFurnitureLevelUpInfo), "Level");
            indices[2] = Array.IndexOf(columnNames, "LevelUpCost");
            if (indices[2] == -1)
                Log.Warn("类{0}的成员{1}在配置表中没有对应的列", typeof (HomeFurnitureLevelUpInfo), "LevelUpCost");
        }
    
        public override void Process(String[] columns)
        {
            HomeFurnitureLevelUpInfo item = new HomeFurnitureLevelUpInfo();
            String columnText;
            // A row shorter than the header makes columns[indices[k]] throw
            // IndexOutOfRangeException.
            if(indices[0] != -1 && !string.IsNullOrEmpty(columnText = columns[indices[0]]))
                {
                item.ClassId = Int32.Parse(columnText);
                }
            if(indices[1] != -1 && !string.IsNullOrEmpty(columnText = columns[indices[1]]))
                {
                item.Level = Int32.Parse(columnText);
                }
            if(indices[2] != -1 && !string.IsNullOrEmpty(columnText = columns[indices[2]]))
                {
                // Doubled quotes from the CSV are collapsed so that the JSON object text parses
                // into a Dictionary<Int32, Int32> cost map.
                item.LevelUpCost = JsonHelper.FromJson<Dictionary<Int32, Int32>>(columnText.Replace("\"\"", "\""));
                }
            Dictionary<Int32, HomeFurnitureLevelUpInfo> group;
            if (!result.TryGetValue(item.ClassId, out group))
            {
                group = new Dictionary<Int32, HomeFurnitureLevelUpInfo>();
                result.Add(item.ClassId, group);
            }
            // Rows without a ClassId cell all land in the group for the item's initial ClassId
            // value; a duplicate Level within one class throws.
            group.Add(item.Level, item);
        }
    }
}
