/*
 * Reads demon-battlefield stage rows from CSV into StagePartInfoDemonBattlefield objects, one per
 * row, keyed by Layer alone. Initialize records where the Layer and Id columns sit and must run
 * before Process.
 */
using System;
using Config;
using Config.Helper;
using Config.Parser;
using UnityEngine;

namespace Common
    {
    public class StagePartInfoDemonBattlefieldDeserializer : KeyCsvDeserializer<StagePartInfoDemonBattlefield, Int32>
    {
        int[] indices;
    
        public override void Initialize(String[] columnNames)
        {
            indices = new Int32[2];
            indices[0] = Array.IndexOf(columnNames, "Layer");
            // A missing column only warns here, leaving -1 in the slot, so Process leaves its field
            // at the default.
            if (indices[0] == -1)
                Log.Warn("类{0}的成员{1}在配置表中没有对应的列", typeof (StagePartInfoDemonBattlefield), "Layer");
            indices[1] = Array.IndexOf(columnNames, "Id");
            if (indices[1] == -1)
                Log.Warn("类{0}的成员{1}在配置表中没有对应的列", typeof (StagePartInfoDemonBattlefield), "Id");
        }
    
        public override void Process(String[] columns)
        {
            // Each call creates a fresh item, so values from an earlier row never carry over.
            StagePartInfoDemonBattlefield item = new StagePartInfoDemonBattlefield();
            String columnText;
            if(indices[0] != -1 && !string.IsNullOrEmpty(columnText = columns[indices[0]]))
                {
                item.Layer = Int32.Parse(columnText);
                }
            if(indices[1] != -1 && !string.IsNullOrEmpty(columnText = columns[indices[1]]))
                {
                item.Id = Int32.Parse(columnText);
                }
            // The key is Layer, not Id, so rows are filed by layer number and Id is only stored on
            // the item.
            result.Add(item.Layer, item);
        }
    }
}
