/*
 * Reads EquipTypeInfo rows keyed by an ItemType enum value rather than an integer. Initialize
 * locates the ItemType, EquipPos and Professions columns. Process parses the two enum cells with
 * Enum.Parse and reads the Professions cell as a JSON list.
 */
using System;
using System.Collections.Generic;
using Config;
using Config.Helper;
using Config.Parser;

namespace Common
{
	public class EquipTypeInfoDeserializer : KeyCsvDeserializer<EquipTypeInfo, ItemType>
	{
        private int[] indices;

		public override void Initialize(string[] columnNames)
		{
            indices = new int[3];
            indices[0] = Array.IndexOf(columnNames, "ItemType");
            if(indices[0] == -1)
            {
                Log.Warn("类{0}的成员{1}在配置表中没有对应的列", typeof(EquipTypeInfo), "ItemType");
            }
            indices[1] = Array.IndexOf(columnNames, "EquipPos");
            if(indices[1] == -1)
            {
                Log.Warn("类{0}的成员{1}在配置表中没有对应的列", typeof(EquipTypeInfo), "EquipPos");
            }
            indices[2] = Array.IndexOf(columnNames, "Professions");
            if(indices[2] == -1)
            {
                Log.Warn("类{0}的成员{1}在配置表中没有对应的列", typeof(EquipTypeInfo), "Professions");
            }
		}

		public override void Process(string[] columns)
		{
            var instance = new EquipTypeInfo();
            string cell;
            
            if(indices[0] != -1 && !string.IsNullOrEmpty(cell = columns[indices[0]])) 
            {
                // The key comes from this cell. An unknown name throws, while Enum.Parse accepts
                // an integer string even when no ItemType member has that value.
                instance.ItemType = (ItemType)Enum.Parse(typeof(ItemType), cell);
            }
            
            if(indices[1] != -1 && !string.IsNullOrEmpty(cell = columns[indices[1]])) 
            {
                instance.EquipPos = (EquipPos)Enum.Parse(typeof(EquipPos), cell);
            }
            
            if(indices[2] != -1 && !string.IsNullOrEmpty(cell = columns[indices[2]])) 
            {
                // Doubled CSV quotes are collapsed so the helper receives plain JSON.
                instance.Professions = JsonHelper.FromJson<List<Profession>>(cell.Replace("\"\"", "\""));
            }
            
			result.Add(instance.ItemType, instance);
		}
	}
}
