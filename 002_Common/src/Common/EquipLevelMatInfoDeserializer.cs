/*
 * Parses EquipLevelMatInfo rows, each an Id and an Exp integer, into the inherited result keyed by
 * Id. Initialize maps the two columns by header name and must precede Process, which skips absent
 * columns and blank cells.
 */
using System;
using Config;
using Config.Helper;
using Config.Parser;

namespace Common
{
	public class EquipLevelMatInfoDeserializer : KeyCsvDeserializer<EquipLevelMatInfo, int>
	{
        private int[] indices;

		public override void Initialize(string[] columnNames)
		{
            indices = new int[2];
            indices[0] = Array.IndexOf(columnNames, "Id");
            if(indices[0] == -1)
            {
                Log.Warn("类{0}的成员{1}在配置表中没有对应的列", typeof(EquipLevelMatInfo), "Id");
            }
            indices[1] = Array.IndexOf(columnNames, "Exp");
            if(indices[1] == -1)
            {
                Log.Warn("类{0}的成员{1}在配置表中没有对应的列", typeof(EquipLevelMatInfo), "Exp");
            }
		}

		public override void Process(string[] columns)
		{
            var instance = new EquipLevelMatInfo();
            string cell;
            
            if(indices[0] != -1 && !string.IsNullOrEmpty(cell = columns[indices[0]])) 
            {
                instance.Id = int.Parse(cell);
            }
            
            if(indices[1] != -1 && !string.IsNullOrEmpty(cell = columns[indices[1]])) 
            {
                instance.Exp = int.Parse(cell);
            }
            
			// The Id cell doubles as the key; a blank Id cell leaves the key at the instance's
			// initial Id.
			result.Add(instance.Id, instance);
		}
	}
}
