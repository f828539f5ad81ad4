/*
 * Reads world map rows from CSV into WorldMapInfo objects keyed by Index. Initialize stores the
 * header positions of Index, ClassId and ProgressReward and must run before Process, which parses
 * one row per call.
 */
using System;
using System.Collections.Generic;
using Config;
using Config.Helper;
using Config.Parser;
using UnityEngine;

namespace Common
    {
    public class WorldMapInfoDeserializer : KeyCsvDeserializer<WorldMapInfo, Int32>
    {
        int[] indices;
    
        public override void Initialize(String[] columnNames)
        {
            indices = new Int32[3];
            indices[0] = Array.IndexOf(columnNames, "Index");
            if (indices[0] == -1)
                Log.Warn("类{0}的成员{1}在配置表中没有对应的列", typeof (WorldMapInfo), "Index");
            indices[1] = Array.IndexOf(columnNames, "ClassId");
            if (indices[1] == -1)
                Log.Warn("类{0}的成员{1}在配置表中没有对应的列", typeof (WorldMapInfo), "ClassId");
            indices[2] = Array.IndexOf(columnNames, "ProgressReward");
            if (indices[2] == -1)
                Log.Warn("类{0}的成员{1}在配置表中没有对应的列", typeof (WorldMapInfo), "ProgressReward");
        }
    
        public override void Process(String[] columns)
        {
            WorldMapInfo item = new WorldMapInfo();
            String columnText;
            // Empty cells are skipped rather than parsed, so a blank ClassId leaves the field as a
            // new WorldMapInfo holds it.
            if(indices[0] != -1 && !string.IsNullOrEmpty(columnText = columns[indices[0]]))
                {
                item.Index = Int32.Parse(columnText);
                }
            if(indices[1] != -1 && !string.IsNullOrEmpty(columnText = columns[indices[1]]))
                {
                item.ClassId = Int32.Parse(columnText);
                }
            if(indices[2] != -1 && !string.IsNullOrEmpty(columnText = columns[indices[2]]))
                {
                // The reward map is JSON with CSV-doubled quotes; collapsing them turns {""10"":1}
                // into {"10":1} for JsonHelper.
                item.ProgressReward = JsonHelper.FromJson<Dictionary<Int32, Int32>>(columnText.Replace("\"\"", "\""));
                }
            // Only Index is used as the key; ClassId is stored on the item but not used for lookup
            // here.
            result.Add(item.Index, item);
        }
    }
}
