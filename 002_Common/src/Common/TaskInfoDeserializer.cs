/*
 * Converts task table rows from CSV into TaskInfo objects keyed by Id. Initialize resolves the
 * nine expected column names to header positions once and logs a warning for each one that is
 * absent. Process then reads every row through those stored positions, so it fails with
 * NullReferenceException if Initialize was never called. Each cell is parsed according to its
 * field's type: integers, plain strings, an enum, a JSON map and a Boolean.
 */
using System;
using System.Collections.Generic;
using Config;
using Config.Helper;
using Config.Parser;
using UnityEngine;

namespace Common
    {
    public class TaskInfoDeserializer : KeyCsvDeserializer<TaskInfo, Int32>
    {
        int[] indices;
    
        public override void Initialize(String[] columnNames)
        {
            // Nine slots, 0 for Id through 8 for EventParams, in the same order Process reads
            // them.
            indices = new Int32[9];
            indices[0] = Array.IndexOf(columnNames, "Id");
            if (indices[0] == -1)
                Log.Warn("类{0}的成员{1}在配置表中没有对应的列", typeof (TaskInfo), "Id");
            indices[1] = Array.IndexOf(columnNames, "Name");
            if (indices[1] == -1)
                Log.Warn("类{0}的成员{1}在配置表中没有对应的列", typeof (TaskInfo), "Name");
            indices[2] = Array.IndexOf(columnNames, "Desc");
            if (indices[2] == -1)
                Log.Warn("类{0}的成员{1}在配置表中没有对应的列", typeof (TaskInfo), "Desc");
            indices[3] = Array.IndexOf(columnNames, "CompleteTimes");
            if (indices[3] == -1)
                Log.Warn("类{0}的成员{1}在配置表中没有对应的列", typeof (TaskInfo), "CompleteTimes");
            indices[4] = Array.IndexOf(columnNames, "TaskType");
            if (indices[4] == -1)
                Log.Warn("类{0}的成员{1}在配置表中没有对应的列", typeof (TaskInfo), "TaskType");
            indices[5] = Array.IndexOf(columnNames, "Reward");
            if (indices[5] == -1)
                Log.Warn("类{0}的成员{1}在配置表中没有对应的列", typeof (TaskInfo), "Reward");
            indices[6] = Array.IndexOf(columnNames, "ContentType");
            if (indices[6] == -1)
                Log.Warn("类{0}的成员{1}在配置表中没有对应的列", typeof (TaskInfo), "ContentType");
            indices[7] = Array.IndexOf(columnNames, "KeepTrack");
            if (indices[7] == -1)
                Log.Warn("类{0}的成员{1}在配置表中没有对应的列", typeof (TaskInfo), "KeepTrack");
            indices[8] = Array.IndexOf(columnNames, "EventParams");
            if (indices[8] == -1)
                Log.Warn("类{0}的成员{1}在配置表中没有对应的列", typeof (TaskInfo), "EventParams");
        }
    
        public override void Process(String[] columns)
        {
            TaskInfo item = new TaskInfo();
            String columnText;
            if(indices[0] != -1 && !string.IsNullOrEmpty(columnText = columns[indices[0]]))
                {
                item.Id = Int32.Parse(columnText);
                }
            if(indices[1] != -1 && !string.IsNullOrEmpty(columnText = columns[indices[1]]))
                {
                // Text fields are stored as read; an empty cell leaves Name as a new TaskInfo
                // holds it rather than setting an empty string.
                item.Name = columnText;
                }
            if(indices[2] != -1 && !string.IsNullOrEmpty(columnText = columns[indices[2]]))
                {
                item.Desc = columnText;
                }
            if(indices[3] != -1 && !string.IsNullOrEmpty(columnText = columns[indices[3]]))
                {
                item.CompleteTimes = Int32.Parse(columnText);
                }
            if(indices[4] != -1 && !string.IsNullOrEmpty(columnText = columns[indices[4]]))
                {
                // Enum.Parse accepts a member name or a number, matches names case-sensitively
                // here, and throws ArgumentException for an unknown name.
                item.TaskType = (TaskType)Enum.Parse(typeof(TaskType), columnText);
                }
            if(indices[5] != -1 && !string.IsNullOrEmpty(columnText = columns[indices[5]]))
                {
                // Doubled CSV quotes are collapsed first, so {""3"":10} becomes {"3":10} and reads
                // as a single Reward entry.
                item.Reward = JsonHelper.FromJson<Dictionary<Int32, Int32>>(columnText.Replace("\"\"", "\""));
                }
            if(indices[6] != -1 && !string.IsNullOrEmpty(columnText = columns[indices[6]]))
                {
                item.ContentType = columnText;
                }
            if(indices[7] != -1 && !string.IsNullOrEmpty(columnText = columns[indices[7]]))
                {
                // Boolean.Parse accepts True or False in any letter case and throws
                // FormatException for values such as 1 or yes.
                item.KeepTrack = Boolean.Parse(columnText);
                }
            if(indices[8] != -1 && !string.IsNullOrEmpty(columnText = columns[indices[8]]))
                {
                item.EventParams = columnText;
                }
            // Id comes from the first slot; if that cell is empty, the item keeps its initial Id
            // and is added under it.
            result.Add(item.Id, item);
        }
    }
}
