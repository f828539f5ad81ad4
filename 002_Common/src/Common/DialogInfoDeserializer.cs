/*
 * Turns rows of a dialog CSV table into DialogInfo objects grouped first by Id, then by Order.
 * Initialize finds each column's position in the header once and must run before Process, which
 * reuses those positions for every row.
 */
using System;
using System.Collections.Generic;
using Config;
using Config.Helper;
using Config.Parser;
using UnityEngine;

namespace Common
    {
    public class DialogInfoDeserializer : DoubleKeyCsvDeserializer<DialogInfo, Int32, Int32>
    {
        int[] indices;
    
        public override void Initialize(String[] columnNames)
        {
            // Slot 0 holds Id, slot 1 Order and slot 2 Text; -1 marks a missing column, which only
            // logs a warning.
            indices = new Int32[3];
            indices[0] = Array.IndexOf(columnNames, "Id");
            if (indices[0] == -1)
                Log.Warn("类{0}的成员{1}在配置表中没有对应的列", typeof (DialogInfo), "Id");
            indices[1] = Array.IndexOf(columnNames, "Order");
            if (indices[1] == -1)
                Log.Warn("类{0}的成员{1}在配置表中没有对应的列", typeof (DialogInfo), "Order");
            indices[2] = Array.IndexOf(columnNames, "Text");
            if (indices[2] == -1)
                Log.Warn("类{0}的成员{1}在配置表中没有对应的列", typeof (DialogInfo), "Text");
        }
    
        public override void Process(String[] columns)
        {
            DialogInfo item = new DialogInfo();
            String columnText;
            // Empty cells and missing columns both leave the field as a new DialogInfo holds it; a
            // non-numeric Id or Order throws from Int32.Parse.
            if(indices[0] != -1 && !string.IsNullOrEmpty(columnText = columns[indices[0]]))
                {
                item.Id = Int32.Parse(columnText);
                }
            if(indices[1] != -1 && !string.IsNullOrEmpty(columnText = columns[indices[1]]))
                {
                item.Order = Int32.Parse(columnText);
                }
            if(indices[2] != -1 && !string.IsNullOrEmpty(columnText = columns[indices[2]]))
                {
                item.Text = columnText;
                }
            Dictionary<Int32, DialogInfo> group;
            if (!result.TryGetValue(item.Id, out group))
            {
                group = new Dictionary<Int32, DialogInfo>();
                result.Add(item.Id, group);
            }
            // A second row with the same Id and Order makes Dictionary.Add throw
            // ArgumentException.
            group.Add(item.Order, item);
        }
    }
}
