/*
 * Builds EquipUpgradeMatInfo entries from CSV rows, keyed by EquipId and then UpgradeLevel.
 * Initialize maps the three column names to header positions and warns about any that are absent;
 * Process, called once per row afterwards, parses each present non-empty cell and files the item
 * in its group.
 */
using System;
using System.Collections.Generic;
using Config;
using Config.Helper;
using Config.Parser;
using UnityEngine;

namespace Common
    {
    public class EquipUpgradeMatInfoDeserializer : DoubleKeyCsvDeserializer<EquipUpgradeMatInfo, Int32, Int32>
    {
        int[] indices;
    
        public override void Initialize(String[] columnNames)
        {
            indices = new Int32[3];
            indices[0] = Array.IndexOf(columnNames, "EquipId");
            if (indices[0] == -1)
                Log.Warn("类{0}的成员{1}在配置表中没有对应的列", typeof (EquipUpgradeMatInfo), "EquipId");
            indices[1] = Array.IndexOf(columnNames, "UpgradeLevel");
            if (indices[1] == -1)
                Log.Warn("类{0}的成员{1}在配置表中没有对应的列", typeof (EquipUpgradeMatInfo), "UpgradeLevel");
            indices[2] = Array.IndexOf(columnNames, "Items");
            if (indices[2] == -1)
                Log.Warn("类{0}的成员{1}在配置表中没有对应的列", typeof (EquipUpgradeMatInfo), "Items");
        }
    
        public override void Process(String[] columns)
        {
            EquipUpgradeMatInfo item = new EquipUpgradeMatInfo();
            String columnText;
            if(indices[0] != -1 && !string.IsNullOrEmpty(columnText = columns[indices[0]]))
                {
                item.EquipId = Int32.Parse(columnText);
                }
            if(indices[1] != -1 && !string.IsNullOrEmpty(columnText = columns[indices[1]]))
                {
                item.UpgradeLevel = Int32.Parse(columnText);
                }
            if(indices[2] != -1 && !string.IsNullOrEmpty(columnText = columns[indices[2]]))
                {
                // CSV doubles the quotes inside a cell, so {""7"":2} is turned into {"7":2} before
                // JsonHelper reads it as a Dictionary<Int32, Int32>.
                item.Items = JsonHelper.FromJson<Dictionary<Int32, Int32>>(columnText.Replace("\"\"", "\""));
                }
            Dictionary<Int32, EquipUpgradeMatInfo> group;
            // A group dictionary is created the first time an EquipId appears; a repeated EquipId
            // and UpgradeLevel pair makes group.Add throw ArgumentException.
            if (!result.TryGetValue(item.EquipId, out group))
            {
                group = new Dictionary<Int32, EquipUpgradeMatInfo>();
                result.Add(item.EquipId, group);
            }
            group.Add(item.UpgradeLevel, item);
        }
    }
}
