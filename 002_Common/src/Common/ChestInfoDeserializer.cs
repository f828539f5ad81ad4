/*
 * Builds ChestInfo objects from CSV config rows, keyed by ClassId. Initialize maps each of the
 * five members to its header column once, warning for any that is absent. Process then fills one
 * instance per row from the mapped, non-empty cells. It decodes the three JSON-valued columns
 * after undoing CSV quote doubling.
 */
using System;
using System.Collections.Generic;
using Config;
using Config.Helper;
using Config.Parser;

namespace Common
{
	public class ChestInfoDeserializer : KeyCsvDeserializer<ChestInfo, int>
	{
        /// <summary>
        /// Positions of ClassId, AutoOpen, RewardRules, Rewards and OpenCounts, in that order; -1
        /// means the header lacks that column.
        /// </summary>
        private int[] indices;

		public override void Initialize(string[] columnNames)
		{
            indices = new int[5];
            indices[0] = Array.IndexOf(columnNames, "ClassId");
            if(indices[0] == -1)
            {
                Log.Warn("类{0}的成员{1}在配置表中没有对应的列", typeof(ChestInfo), "ClassId");
            }
            indices[1] = Array.IndexOf(columnNames, "AutoOpen");
            if(indices[1] == -1)
            {
                Log.Warn("类{0}的成员{1}在配置表中没有对应的列", typeof(ChestInfo), "AutoOpen");
            }
            indices[2] = Array.IndexOf(columnNames, "RewardRules");
            if(indices[2] == -1)
            {
                Log.Warn("类{0}的成员{1}在配置表中没有对应的列", typeof(ChestInfo), "RewardRules");
            }
            indices[3] = Array.IndexOf(columnNames, "Rewards");
            if(indices[3] == -1)
            {
                Log.Warn("类{0}的成员{1}在配置表中没有对应的列", typeof(ChestInfo), "Rewards");
            }
            indices[4] = Array.IndexOf(columnNames, "OpenCounts");
            if(indices[4] == -1)
            {
                Log.Warn("类{0}的成员{1}在配置表中没有对应的列", typeof(ChestInfo), "OpenCounts");
            }
		}

		public override void Process(string[] columns)
		{
            var instance = new ChestInfo();
            string cell;
            
            if(indices[0] != -1 && !string.IsNullOrEmpty(cell = columns[indices[0]])) 
            {
                instance.ClassId = int.Parse(cell);
            }
            
            if(indices[1] != -1 && !string.IsNullOrEmpty(cell = columns[indices[1]])) 
            {
                // bool.Parse accepts True or False in any letter case, with surrounding spaces,
                // and throws FormatException for values such as 1 or yes.
                instance.AutoOpen = bool.Parse(cell);
            }
            
            if(indices[2] != -1 && !string.IsNullOrEmpty(cell = columns[indices[2]])) 
            {
                // Replace turns each doubled quote back into one, and the helper then reads the
                // cell as a JSON list of integers.
                instance.RewardRules = JsonHelper.FromJson<List<int>>(cell.Replace("\"\"", "\""));
            }
            
            if(indices[3] != -1 && !string.IsNullOrEmpty(cell = columns[indices[3]])) 
            {
                instance.Rewards = JsonHelper.FromJson<Dictionary<int, int>>(cell.Replace("\"\"", "\""));
            }
            
            if(indices[4] != -1 && !string.IsNullOrEmpty(cell = columns[indices[4]])) 
            {
                instance.OpenCounts = JsonHelper.FromJson<List<int>>(cell.Replace("\"\"", "\""));
            }
            
			// The instance is added only after every cell above has parsed, so an exception in any
			// of them leaves this row out.
			result.Add(instance.ClassId, instance);
		}
	}
}
