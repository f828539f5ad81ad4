/*
 * Parses reward-rule level rows from CSV into RewardRuleLevelInfo objects, stored under Id and
 * then Level. Initialize looks up each expected header once and warns about absent ones; Process
 * depends on those stored positions, builds one item per row and adds it to its group.
 */
using System;
using System.Collections.Generic;
using Config;
using Config.Helper;
using Config.Parser;
using UnityEngine;

namespace Common
    {
    public class RewardRuleLevelInfoDeserializer : DoubleKeyCsvDeserializer<RewardRuleLevelInfo, Int32, Int32>
    {
        int[] indices;
    
        public override void Initialize(String[] columnNames)
        {
            // A -1 in a slot means the column is absent; Process then skips that field for every
            // row.
            indices = new Int32[3];
            indices[0] = Array.IndexOf(columnNames, "Id");
            if (indices[0] == -1)
                Log.Warn("类{0}的成员{1}在配置表中没有对应的列", typeof (RewardRuleLevelInfo), "Id");
            indices[1] = Array.IndexOf(columnNames, "Level");
            if (indices[1] == -1)
                Log.Warn("类{0}的成员{1}在配置表中没有对应的列", typeof (RewardRuleLevelInfo), "Level");
            indices[2] = Array.IndexOf(columnNames, "RewardRuleId");
            if (indices[2] == -1)
                Log.Warn("类{0}的成员{1}在配置表中没有对应的列", typeof (RewardRuleLevelInfo), "RewardRuleId");
        }
    
        public override void Process(String[] columns)
        {
            RewardRuleLevelInfo item = new RewardRuleLevelInfo();
            String columnText;
            if(indices[0] != -1 && !string.IsNullOrEmpty(columnText = columns[indices[0]]))
                {
                item.Id = Int32.Parse(columnText);
                }
            if(indices[1] != -1 && !string.IsNullOrEmpty(columnText = columns[indices[1]]))
                {
                item.Level = Int32.Parse(columnText);
                }
            if(indices[2] != -1 && !string.IsNullOrEmpty(columnText = columns[indices[2]]))
                {
                // RewardRuleId is also parsed as an integer, so text such as 12.5 throws
                // FormatException.
                item.RewardRuleId = Int32.Parse(columnText);
                }
            Dictionary<Int32, RewardRuleLevelInfo> group;
            if (!result.TryGetValue(item.Id, out group))
            {
                group = new Dictionary<Int32, RewardRuleLevelInfo>();
                result.Add(item.Id, group);
            }
            // Two rows that share both Id and Level make group.Add throw ArgumentException.
            group.Add(item.Level, item);
        }
    }
}
