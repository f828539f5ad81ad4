/*
 * Reads ContainerInfo rows from a CSV config table into the inherited result, keyed by ClassId.
 * Initialize records where the three named columns sit. Process needs those positions, and parses
 * each present, non-empty cell into the matching member.
 */
using System;
using System.Collections.Generic;
using Config;
using Config.Helper;
using Config.Parser;

namespace Common
{
	public class ContainerInfoDeserializer : KeyCsvDeserializer<ContainerInfo, int>
	{
        private int[] indices;

		public override void Initialize(string[] columnNames)
		{
            indices = new int[3];
            indices[0] = Array.IndexOf(columnNames, "ClassId");
            if(indices[0] == -1)
            {
                Log.Warn("类{0}的成员{1}在配置表中没有对应的列", typeof(ContainerInfo), "ClassId");
            }
            indices[1] = Array.IndexOf(columnNames, "RootEntityClassId");
            if(indices[1] == -1)
            {
                Log.Warn("类{0}的成员{1}在配置表中没有对应的列", typeof(ContainerInfo), "RootEntityClassId");
            }
            indices[2] = Array.IndexOf(columnNames, "Entitys");
            if(indices[2] == -1)
            {
                Log.Warn("类{0}的成员{1}在配置表中没有对应的列", typeof(ContainerInfo), "Entitys");
            }
		}

		public override void Process(string[] columns)
		{
            var instance = new ContainerInfo();
            string cell;
            
            // Testing >= 0 has the same effect as the != -1 test, since Array.IndexOf gives either
            // -1 or a valid position.
            if(indices[0] >= 0 && !string.IsNullOrEmpty(cell = columns[indices[0]])) 
            {
                instance.ClassId = int.Parse(cell);
            }
            
            if(indices[1] >= 0 && !string.IsNullOrEmpty(cell = columns[indices[1]])) 
            {
                instance.RootEntityClassId = int.Parse(cell);
            }
            
            if(indices[2] >= 0 && !string.IsNullOrEmpty(cell = columns[indices[2]])) 
            {
                // Entitys is a JSON integer list; doubled CSV quotes are collapsed before parsing.
                instance.Entitys = JsonHelper.FromJson<List<int>>(cell.Replace("\"\"", "\""));
            }
            
			result.Add(instance.ClassId, instance);
		}
	}
}
