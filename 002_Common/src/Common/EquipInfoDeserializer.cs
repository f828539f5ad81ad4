/*
 * Converts rows of the equipment config table into EquipInfo objects stored under their ClassId.
 * Initialize looks up the ten member columns by exact header name, and for each one absent it logs
 * a warning and leaves -1 in its slot. Process is called per row after Initialize and checks each
 * slot and cell. It parses integers with int.Parse and PropType names with Enum.Parse. It reads
 * the ViewParts and RefinePropTypes lists through JsonHelper after restoring CSV-escaped quotes. A
 * missing column or blank cell never fails; the member keeps its initial value.
 */
using System;
using System.Collections.Generic;
using Config;
using Config.Helper;
using Config.Parser;

namespace Common
{
	public class EquipInfoDeserializer : KeyCsvDeserializer<EquipInfo, int>
	{
        /// <summary>
        /// One slot per member, in the order ClassId, ViewParts, MainPropType, MainPropId,
        /// MainUpgradePropId, SecPropType, SecPropId, SecUpgradePropId, RefinePropTypes,
        /// RefinePropId; Process relies on this order.
        /// </summary>
        private int[] indices;

		/// <summary>
		/// Lookup is exact and case-sensitive; if two headers share a name, the first one wins.
		/// </summary>
		public override void Initialize(string[] columnNames)
		{
            indices = new int[10];
            indices[0] = Array.IndexOf(columnNames, "ClassId");
            if(indices[0] == -1)
            {
                Log.Warn("类{0}的成员{1}在配置表中没有对应的列", typeof(EquipInfo), "ClassId");
            }
            indices[1] = Array.IndexOf(columnNames, "ViewParts");
            if(indices[1] == -1)
            {
                Log.Warn("类{0}的成员{1}在配置表中没有对应的列", typeof(EquipInfo), "ViewParts");
            }
            indices[2] = Array.IndexOf(columnNames, "MainPropType");
            if(indices[2] == -1)
            {
                Log.Warn("类{0}的成员{1}在配置表中没有对应的列", typeof(EquipInfo), "MainPropType");
            }
            indices[3] = Array.IndexOf(columnNames, "MainPropId");
            if(indices[3] == -1)
            {
                Log.Warn("类{0}的成员{1}在配置表中没有对应的列", typeof(EquipInfo), "MainPropId");
            }
            indices[4] = Array.IndexOf(columnNames, "MainUpgradePropId");
            if(indices[4] == -1)
            {
                Log.Warn("类{0}的成员{1}在配置表中没有对应的列", typeof(EquipInfo), "MainUpgradePropId");
            }
            indices[5] = Array.IndexOf(columnNames, "SecPropType");
            if(indices[5] == -1)
            {
                Log.Warn("类{0}的成员{1}在配置表中没有对应的列", typeof(EquipInfo), "SecPropType");
            }
            indices[6] = Array.IndexOf(columnNames, "SecPropId");
            if(indices[6] == -1)
            {
                Log.Warn("类{0}的成员{1}在配置表中没有对应的列", typeof(EquipInfo), "SecPropId");
            }
            indices[7] = Array.IndexOf(columnNames, "SecUpgradePropId");
            if(indices[7] == -1)
            {
                Log.Warn("类{0}的成员{1}在配置表中没有对应的列", typeof(EquipInfo), "SecUpgradePropId");
            }
            indices[8] = Array.IndexOf(columnNames, "RefinePropTypes");
            if(indices[8] == -1)
            {
                Log.Warn("类{0}的成员{1}在配置表中没有对应的列", typeof(EquipInfo), "RefinePropTypes");
            }
            indices[9] = Array.IndexOf(columnNames, "RefinePropId");
            if(indices[9] == -1)
            {
                Log.Warn("类{0}的成员{1}在配置表中没有对应的列", typeof(EquipInfo), "RefinePropId");
            }
		}

		/// <summary>
		/// Each check reads the cell only after confirming its slot is not -1, so an absent column
		/// never indexes the row; a row with fewer cells than the header throws.
		/// </summary>
		public override void Process(string[] columns)
		{
            var instance = new EquipInfo();
            string cell;
            
            if(indices[0] != -1 && !string.IsNullOrEmpty(cell = columns[indices[0]])) 
            {
                instance.ClassId = int.Parse(cell);
            }
            
            if(indices[1] != -1 && !string.IsNullOrEmpty(cell = columns[indices[1]])) 
            {
                // ViewParts is JSON; doubled quotes from CSV escaping are collapsed first.
                instance.ViewParts = JsonHelper.FromJson<List<PlayerViewPart>>(cell.Replace("\"\"", "\""));
            }
            
            if(indices[2] != -1 && !string.IsNullOrEmpty(cell = columns[indices[2]])) 
            {
                // Enum.Parse is case-sensitive and throws ArgumentException for a name that
                // PropType lacks; SecPropType below behaves the same.
                instance.MainPropType = (PropType)Enum.Parse(typeof(PropType), cell);
            }
            
            if(indices[3] != -1 && !string.IsNullOrEmpty(cell = columns[indices[3]])) 
            {
                instance.MainPropId = int.Parse(cell);
            }
            
            if(indices[4] != -1 && !string.IsNullOrEmpty(cell = columns[indices[4]])) 
            {
                instance.MainUpgradePropId = int.Parse(cell);
            }
            
            if(indices[5] != -1 && !string.IsNullOrEmpty(cell = columns[indices[5]])) 
            {
                instance.SecPropType = (PropType)Enum.Parse(typeof(PropType), cell);
            }
            
            if(indices[6] != -1 && !string.IsNullOrEmpty(cell = columns[indices[6]])) 
            {
                instance.SecPropId = int.Parse(cell);
            }
            
            if(indices[7] != -1 && !string.IsNullOrEmpty(cell = columns[indices[7]])) 
            {
                instance.SecUpgradePropId = int.Parse(cell);
            }
            
            if(indices[8] != -1 && !string.IsNullOrEmpty(cell = columns[indices[8]])) 
            {
                // A JSON list of PropType values, passed to JsonHelper after the same quote
                // restoration.
                instance.RefinePropTypes = JsonHelper.FromJson<List<PropType>>(cell.Replace("\"\"", "\""));
            }
            
            if(indices[9] != -1 && !string.IsNullOrEmpty(cell = columns[indices[9]])) 
            {
                instance.RefinePropId = int.Parse(cell);
            }
            
			// ClassId is the key even when its cell was blank, in which case the instance's
			// initial ClassId is used.
			result.Add(instance.ClassId, instance);
		}
	}
}
