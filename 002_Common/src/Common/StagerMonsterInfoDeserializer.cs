/*
 * Builds StagerMonsterInfo records from a CSV table, one per row. Each record holds a stage id and
 * a monster id, an integer position, a Direction facing, a level offset and a faction number.
 * Initialize finds the seven columns once and warns about any that are absent. Process reads each
 * row through those positions, parsing integers, a Direction name and a float. Rows are added to
 * result without a key.
 */
using System;
using Config;
using Config.Helper;
using Config.Parser;

namespace Common
{
	public class StagerMonsterInfoDeserializer : CsvDeserializer<StagerMonsterInfo>
	{
        /// <summary>
        /// Slots follow StageId, MonsterId, PosX, PosY, Rot, LevelAdd, Faction; -1 means the column
        /// is absent.
        /// </summary>
        private int[] indices;

		public override void Initialize(string[] columnNames)
		{
            indices = new int[7];
            indices[0] = Array.IndexOf(columnNames, "StageId");
            if(indices[0] == -1)
            {
                Log.Warn("类{0}的成员{1}在配置表中没有对应的列", typeof(StagerMonsterInfo), "StageId");
            }
            indices[1] = Array.IndexOf(columnNames, "MonsterId");
            if(indices[1] == -1)
            {
                Log.Warn("类{0}的成员{1}在配置表中没有对应的列", typeof(StagerMonsterInfo), "MonsterId");
            }
            indices[2] = Array.IndexOf(columnNames, "PosX");
            if(indices[2] == -1)
            {
                Log.Warn("类{0}的成员{1}在配置表中没有对应的列", typeof(StagerMonsterInfo), "PosX");
            }
            indices[3] = Array.IndexOf(columnNames, "PosY");
            if(indices[3] == -1)
            {
                Log.Warn("类{0}的成员{1}在配置表中没有对应的列", typeof(StagerMonsterInfo), "PosY");
            }
            indices[4] = Array.IndexOf(columnNames, "Rot");
            if(indices[4] == -1)
            {
                Log.Warn("类{0}的成员{1}在配置表中没有对应的列", typeof(StagerMonsterInfo), "Rot");
            }
            indices[5] = Array.IndexOf(columnNames, "LevelAdd");
            if(indices[5] == -1)
            {
                Log.Warn("类{0}的成员{1}在配置表中没有对应的列", typeof(StagerMonsterInfo), "LevelAdd");
            }
            indices[6] = Array.IndexOf(columnNames, "Faction");
            if(indices[6] == -1)
            {
                Log.Warn("类{0}的成员{1}在配置表中没有对应的列", typeof(StagerMonsterInfo), "Faction");
            }
		}

		public override void Process(string[] columns)
		{
            var instance = new StagerMonsterInfo();
            string cell;
            
            if(indices[0] != -1 && !string.IsNullOrEmpty(cell = columns[indices[0]])) 
            {
                instance.StageId = int.Parse(cell);
            }
            
            if(indices[1] != -1 && !string.IsNullOrEmpty(cell = columns[indices[1]])) 
            {
                instance.MonsterId = int.Parse(cell);
            }
            
            if(indices[2] != -1 && !string.IsNullOrEmpty(cell = columns[indices[2]])) 
            {
                // PosX and PosY go through int.Parse, so a fractional coordinate such as 2.5
                // throws FormatException.
                instance.PosX = int.Parse(cell);
            }
            
            if(indices[3] != -1 && !string.IsNullOrEmpty(cell = columns[indices[3]])) 
            {
                instance.PosY = int.Parse(cell);
            }
            
            if(indices[4] != -1 && !string.IsNullOrEmpty(cell = columns[indices[4]])) 
            {
                // Rot must be a Direction member name or an integer string; Enum.Parse matches
                // names case-sensitively.
                instance.Rot = (Direction)Enum.Parse(typeof(Direction), cell);
            }
            
            // LevelAdd is the only float column, and float.Parse accepts forms such as 1.5 or
            // 1e-2; an empty cell skips the parse entirely.
            if(indices[5] != -1 && !string.IsNullOrEmpty(cell = columns[indices[5]])) 
            {
                // float.Parse uses the invariant culture's decimal separator.
                instance.LevelAdd = float.Parse(cell, System.Globalization.CultureInfo.InvariantCulture);
            }
            
            if(indices[6] != -1 && !string.IsNullOrEmpty(cell = columns[indices[6]])) 
            {
                // Faction is read as a plain integer, not an enum name.
                instance.Faction = int.Parse(cell);
            }
            
			// Each instance is added only after all seven cells parse; an exception from any of
			// them leaves the row out.
			result.Add(instance);
		}
	}
}
