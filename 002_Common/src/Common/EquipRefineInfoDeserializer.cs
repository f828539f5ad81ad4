/*
 * Maps the Level and Money columns of a CSV config table onto EquipRefineInfo objects, one per
 * row, keyed by Level. Initialize stores each column's position, or -1 with a warning. Process
 * reads only found, non-empty cells and parses them as integers.
 */
using System;
using Config;
using Config.Helper;
using Config.Parser;

namespace Common
{
	public class EquipRefineInfoDeserializer : KeyCsvDeserializer<EquipRefineInfo, int>
	{
        private int[] indices;

		public override void Initialize(string[] columnNames)
		{
            indices = new int[2];
            indices[0] = Array.IndexOf(columnNames, "Level");
            if(indices[0] == -1)
            {
                Log.Warn("类{0}的成员{1}在配置表中没有对应的列", typeof(EquipRefineInfo), "Level");
            }
            indices[1] = Array.IndexOf(columnNames, "Money");
            if(indices[1] == -1)
            {
                Log.Warn("类{0}的成员{1}在配置表中没有对应的列", typeof(EquipRefineInfo), "Money");
            }
		}

		public override void Process(string[] columns)
		{
            var instance = new EquipRefineInfo();
            string cell;
            
            if(indices[0] != -1 && !string.IsNullOrEmpty(cell = columns[indices[0]])) 
            {
                instance.Level = int.Parse(cell);
            }
            
            if(indices[1] != -1 && !string.IsNullOrEmpty(cell = columns[indices[1]])) 
            {
                instance.Money = int.Parse(cell);
            }
            
			// Level serves as the key, so it must parse as an integer; text like 3.0 makes
			// int.Parse throw before the row is added.
			result.Add(instance.Level, instance);
		}
	}
}
