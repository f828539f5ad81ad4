/*
 * Reads hang-up reward rows from CSV into WorldMapHangUpInfo objects, grouped by Index and then by
 * Progress. Each row carries up to six reward pairs, each an integer id and a floating-point
 * count, held in fourteen fixed column slots. Initialize must run once with the header row so that
 * Process can look up each cell by its stored position; any column it cannot find only produces a
 * warning. Process fills whichever slots have text and files the finished item into a per-Index
 * dictionary.
 */
using System;
using System.Collections.Generic;
using Config;
using Config.Helper;
using Config.Parser;
using UnityEngine;

namespace Common
    {
    public class WorldMapHangUpInfoDeserializer : DoubleKeyCsvDeserializer<WorldMapHangUpInfo, Int32, Int32>
    {
        int[] indices;
    
        public override void Initialize(String[] columnNames)
        {
            // Slots 0 and 1 hold the Index and Progress keys; reward pair n uses slots 2n and
            // 2n+1, so RewardId3 is slot 6 and RewardCount3 is slot 7.
            indices = new Int32[14];
            // Array.IndexOf matches header names exactly, so a header with different case or extra
            // spaces counts as missing.
            indices[0] = Array.IndexOf(columnNames, "Index");
            if (indices[0] == -1)
                Log.Warn("类{0}的成员{1}在配置表中没有对应的列", typeof (WorldMapHangUpInfo), "Index");
            indices[1] = Array.IndexOf(columnNames, "Progress");
            if (indices[1] == -1)
                Log.Warn("类{0}的成员{1}在配置表中没有对应的列", typeof (WorldMapHangUpInfo), "Progress");
            indices[2] = Array.IndexOf(columnNames, "RewardId1");
            if (indices[2] == -1)
                Log.Warn("类{0}的成员{1}在配置表中没有对应的列", typeof (WorldMapHangUpInfo), "RewardId1");
            indices[3] = Array.IndexOf(columnNames, "RewardCount1");
            if (indices[3] == -1)
                Log.Warn("类{0}的成员{1}在配置表中没有对应的列", typeof (WorldMapHangUpInfo), "RewardCount1");
            indices[4] = Array.IndexOf(columnNames, "RewardId2");
            if (indices[4] == -1)
                Log.Warn("类{0}的成员{1}在配置表中没有对应的列", typeof (WorldMapHangUpInfo), "RewardId2");
            indices[5] = Array.IndexOf(columnNames, "RewardCount2");
            if (indices[5] == -1)
                Log.Warn("类{0}的成员{1}在配置表中没有对应的列", typeof (WorldMapHangUpInfo), "RewardCount2");
            indices[6] = Array.IndexOf(columnNames, "RewardId3");
            if (indices[6] == -1)
                Log.Warn("类{0}的成员{1}在配置表中没有对应的列", typeof (WorldMapHangUpInfo), "RewardId3");
            indices[7] = Array.IndexOf(columnNames, "RewardCount3");
            if (indices[7] == -1)
                Log.Warn("类{0}的成员{1}在配置表中没有对应的列", typeof (WorldMapHangUpInfo), "RewardCount3");
            indices[8] = Array.IndexOf(columnNames, "RewardId4");
            if (indices[8] == -1)
                Log.Warn("类{0}的成员{1}在配置表中没有对应的列", typeof (WorldMapHangUpInfo), "RewardId4");
            indices[9] = Array.IndexOf(columnNames, "RewardCount4");
            if (indices[9] == -1)
                Log.Warn("类{0}的成员{1}在配置表中没有对应的列", typeof (WorldMapHangUpInfo), "RewardCount4");
            indices[10] = Array.IndexOf(columnNames, "RewardId5");
            if (indices[10] == -1)
                Log.Warn("类{0}的成员{1}在配置表中没有对应的列", typeof (WorldMapHangUpInfo), "RewardId5");
            indices[11] = Array.IndexOf(columnNames, "RewardCount5");
            if (indices[11] == -1)
                Log.Warn("类{0}的成员{1}在配置表中没有对应的列", typeof (WorldMapHangUpInfo), "RewardCount5");
            indices[12] = Array.IndexOf(columnNames, "RewardId6");
            if (indices[12] == -1)
                Log.Warn("类{0}的成员{1}在配置表中没有对应的列", typeof (WorldMapHangUpInfo), "RewardId6");
            indices[13] = Array.IndexOf(columnNames, "RewardCount6");
            if (indices[13] == -1)
                Log.Warn("类{0}的成员{1}在配置表中没有对应的列", typeof (WorldMapHangUpInfo), "RewardCount6");
        }
    
        public override void Process(String[] columns)
        {
            WorldMapHangUpInfo item = new WorldMapHangUpInfo();
            String columnText;
            // A missing column and an empty cell are treated alike: the field keeps the value a
            // new WorldMapHangUpInfo gives it.
            if(indices[0] != -1 && !string.IsNullOrEmpty(columnText = columns[indices[0]]))
                {
                // Index and Progress must be whole numbers; Int32.Parse throws FormatException on
                // text like 1.5 and OverflowException above 2147483647.
                item.Index = Int32.Parse(columnText);
                }
            if(indices[1] != -1 && !string.IsNullOrEmpty(columnText = columns[indices[1]]))
                {
                item.Progress = Int32.Parse(columnText);
                }
            // Each id and count is read independently, so a row may set RewardId2 without
            // RewardCount2, which leaves the count at its initial value.
            if(indices[2] != -1 && !string.IsNullOrEmpty(columnText = columns[indices[2]]))
                {
                item.RewardId1 = Int32.Parse(columnText);
                }
            if(indices[3] != -1 && !string.IsNullOrEmpty(columnText = columns[indices[3]]))
                {
                // Counts are parsed as Single, so fractional amounts such as 0.5 are allowed.
                // Parsing uses the invariant culture's decimal separator.
                item.RewardCount1 = Single.Parse(columnText, System.Globalization.CultureInfo.InvariantCulture);
                }
            if(indices[4] != -1 && !string.IsNullOrEmpty(columnText = columns[indices[4]]))
                {
                item.RewardId2 = Int32.Parse(columnText);
                }
            if(indices[5] != -1 && !string.IsNullOrEmpty(columnText = columns[indices[5]]))
                {
                // Same parse as RewardCount1; under a culture that uses a comma for decimals and a
                // dot for grouping, 1.5 would otherwise read as 15.
                item.RewardCount2 = Single.Parse(columnText, System.Globalization.CultureInfo.InvariantCulture);
                }
            if(indices[6] != -1 && !string.IsNullOrEmpty(columnText = columns[indices[6]]))
                {
                item.RewardId3 = Int32.Parse(columnText);
                }
            if(indices[7] != -1 && !string.IsNullOrEmpty(columnText = columns[indices[7]]))
                {
                item.RewardCount3 = Single.Parse(columnText, System.Globalization.CultureInfo.InvariantCulture);
                }
            if(indices[8] != -1 && !string.IsNullOrEmpty(columnText = columns[indices[8]]))
                {
                item.RewardId4 = Int32.Parse(columnText);
                }
            if(indices[9] != -1 && !string.IsNullOrEmpty(columnText = columns[indices[9]]))
                {
                item.RewardCount4 = Single.Parse(columnText, System.Globalization.CultureInfo.InvariantCulture);
                }
            // Slots 10 to 13 hold pairs 5 and 6; indices has exactly 14 entries, so adding a pair
            // also means enlarging the array in Initialize.
            if(indices[10] != -1 && !string.IsNullOrEmpty(columnText = columns[indices[10]]))
                {
                item.RewardId5 = Int32.Parse(columnText);
                }
            if(indices[11] != -1 && !string.IsNullOrEmpty(columnText = columns[indices[11]]))
                {
                item.RewardCount5 = Single.Parse(columnText, System.Globalization.CultureInfo.InvariantCulture);
                }
            if(indices[12] != -1 && !string.IsNullOrEmpty(columnText = columns[indices[12]]))
                {
                item.RewardId6 = Int32.Parse(columnText);
                }
            if(indices[13] != -1 && !string.IsNullOrEmpty(columnText = columns[indices[13]]))
                {
                item.RewardCount6 = Single.Parse(columnText, System.Globalization.CultureInfo.InvariantCulture);
                }
            // group is the inner dictionary for this Index; it is created and added to result on
            // the first row with that Index, and later rows reuse it.
            Dictionary<Int32, WorldMapHangUpInfo> group;
            if (!result.TryGetValue(item.Index, out group))
            {
                group = new Dictionary<Int32, WorldMapHangUpInfo>();
                result.Add(item.Index, group);
            }
            // Progress is the inner key, so rows (Index 2, Progress 10) and (Index 2, Progress 20)
            // share one group, while a second (2, 10) row makes group.Add throw ArgumentException.
            group.Add(item.Progress, item);
        }
    }
}
