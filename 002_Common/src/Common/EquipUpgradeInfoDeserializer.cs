/*
 * Loads EquipUpgradeInfo rows, each pairing an UpgradeLevel with a LevelLimit, into the inherited
 * result keyed by UpgradeLevel. Initialize records each column's position, or warns and stores -1.
 * Process depends on those positions and parses present, non-empty cells with int.Parse.
 */
using System;
using Config;
using Config.Helper;
using Config.Parser;

namespace Common
{
	public class EquipUpgradeInfoDeserializer : KeyCsvDeserializer<EquipUpgradeInfo, int>
	{
        private int[] indices;

		public override void Initialize(string[] columnNames)
		{
            indices = new int[2];
            indices[0] = Array.IndexOf(columnNames, "UpgradeLevel");
            if(indices[0] == -1)
            {
                Log.Warn("类{0}的成员{1}在配置表中没有对应的列", typeof(EquipUpgradeInfo), "UpgradeLevel");
            }
            indices[1] = Array.IndexOf(columnNames, "LevelLimit");
            if(indices[1] == -1)
            {
                Log.Warn("类{0}的成员{1}在配置表中没有对应的列", typeof(EquipUpgradeInfo), "LevelLimit");
            }
		}

		public override void Process(string[] columns)
		{
            var instance = new EquipUpgradeInfo();
            string cell;
            
            if(indices[0] != -1 && !string.IsNullOrEmpty(cell = columns[indices[0]])) 
            {
                instance.UpgradeLevel = int.Parse(cell);
            }
            
            if(indices[1] != -1 && !string.IsNullOrEmpty(cell = columns[indices[1]])) 
            {
                instance.LevelLimit = int.Parse(cell);
            }
            
			// If the UpgradeLevel column is absent, every row is added under the same initial
			// UpgradeLevel value.
			result.Add(instance.UpgradeLevel, instance);
		}
	}
}
