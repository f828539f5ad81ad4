/*
 * Turns furniture config rows into FurnitureInfo objects keyed by ClassId. Initialize finds the
 * six member columns in the header once, warning and storing -1 for any that are missing. Process
 * builds one instance per row, parsing integers, a boolean, a PropType name and a JSON repair-cost
 * map. It skips members whose column is missing or whose cell is empty.
 */
using System;
using System.Collections.Generic;
using Config;
using Config.Helper;
using Config.Parser;

namespace Common
{
	public class FurnitureInfoDeserializer : KeyCsvDeserializer<FurnitureInfo, int>
	{
        /// <summary>
        /// Slots follow ClassId, RepairCost, CanLevelUp, MaxLevel, PropId, PropType.
        /// </summary>
        private int[] indices;

		public override void Initialize(string[] columnNames)
		{
            indices = new int[6];
            indices[0] = Array.IndexOf(columnNames, "ClassId");
            if(indices[0] == -1)
            {
                Log.Warn("类{0}的成员{1}在配置表中没有对应的列", typeof(FurnitureInfo), "ClassId");
            }
            indices[1] = Array.IndexOf(columnNames, "RepairCost");
            if(indices[1] == -1)
            {
                Log.Warn("类{0}的成员{1}在配置表中没有对应的列", typeof(FurnitureInfo), "RepairCost");
            }
            indices[2] = Array.IndexOf(columnNames, "CanLevelUp");
            if(indices[2] == -1)
            {
                Log.Warn("类{0}的成员{1}在配置表中没有对应的列", typeof(FurnitureInfo), "CanLevelUp");
            }
            indices[3] = Array.IndexOf(columnNames, "MaxLevel");
            if(indices[3] == -1)
            {
                Log.Warn("类{0}的成员{1}在配置表中没有对应的列", typeof(FurnitureInfo), "MaxLevel");
            }
            indices[4] = Array.IndexOf(columnNames, "PropId");
            if(indices[4] == -1)
            {
                Log.Warn("类{0}的成员{1}在配置表中没有对应的列", typeof(FurnitureInfo), "PropId");
            }
            indices[5] = Array.IndexOf(columnNames, "PropType");
            if(indices[5] == -1)
            {
                Log.Warn("类{0}的成员{1}在配置表中没有对应的列", typeof(FurnitureInfo), "PropType");
            }
		}

		public override void Process(string[] columns)
		{
            var instance = new FurnitureInfo();
            string cell;
            
            if(indices[0] != -1 && !string.IsNullOrEmpty(cell = columns[indices[0]])) 
            {
                instance.ClassId = int.Parse(cell);
            }
            
            if(indices[1] != -1 && !string.IsNullOrEmpty(cell = columns[indices[1]])) 
            {
                // RepairCost is an int-to-int JSON map; CSV-doubled quotes are undone first, so
                // keys written as ""5"" reach the helper as "5".
                instance.RepairCost = JsonHelper.FromJson<Dictionary<int, int>>(cell.Replace("\"\"", "\""));
            }
            
            if(indices[2] != -1 && !string.IsNullOrEmpty(cell = columns[indices[2]])) 
            {
                // bool.Parse accepts only true or false, ignoring case and outer spaces; 0, 1 or
                // yes throw FormatException.
                instance.CanLevelUp = bool.Parse(cell);
            }
            
            if(indices[3] != -1 && !string.IsNullOrEmpty(cell = columns[indices[3]])) 
            {
                instance.MaxLevel = int.Parse(cell);
            }
            
            if(indices[4] != -1 && !string.IsNullOrEmpty(cell = columns[indices[4]])) 
            {
                instance.PropId = int.Parse(cell);
            }
            
            if(indices[5] != -1 && !string.IsNullOrEmpty(cell = columns[indices[5]])) 
            {
                // Enum.Parse throws ArgumentException for a name that PropType lacks.
                instance.PropType = (PropType)Enum.Parse(typeof(PropType), cell);
            }
            
			// The row is added only after all six members are set, so a parse failure in any cell
			// stops it before it is added.
			result.Add(instance.ClassId, instance);
		}
	}
}
