/*
 * Converts CSV rows into StagePartInfoSecretArea objects holding a stage level, an ElementType, a
 * recommended level and an Id, and adds each to result without a key. Initialize maps the four
 * members to header positions and warns for absent ones. Process must come after Initialize and
 * fills members only from found, non-empty cells.
 */
using System;
using Config;
using Config.Helper;
using Config.Parser;

namespace Common
{
	public class StagePartInfoSecretAreaDeserializer : CsvDeserializer<StagePartInfoSecretArea>
	{
        /// <summary>
        /// Slots follow StageLevel, ElementType, RecommendLevel, Id; the Id column may sit anywhere
        /// in the header, since lookup is by name.
        /// </summary>
        private int[] indices;

		public override void Initialize(string[] columnNames)
		{
            indices = new int[4];
            indices[0] = Array.IndexOf(columnNames, "StageLevel");
            if(indices[0] == -1)
            {
                Log.Warn("类{0}的成员{1}在配置表中没有对应的列", typeof(StagePartInfoSecretArea), "StageLevel");
            }
            indices[1] = Array.IndexOf(columnNames, "ElementType");
            if(indices[1] == -1)
            {
                Log.Warn("类{0}的成员{1}在配置表中没有对应的列", typeof(StagePartInfoSecretArea), "ElementType");
            }
            indices[2] = Array.IndexOf(columnNames, "RecommendLevel");
            if(indices[2] == -1)
            {
                Log.Warn("类{0}的成员{1}在配置表中没有对应的列", typeof(StagePartInfoSecretArea), "RecommendLevel");
            }
            indices[3] = Array.IndexOf(columnNames, "Id");
            if(indices[3] == -1)
            {
                Log.Warn("类{0}的成员{1}在配置表中没有对应的列", typeof(StagePartInfoSecretArea), "Id");
            }
		}

		public override void Process(string[] columns)
		{
            var instance = new StagePartInfoSecretArea();
            string cell;
            
            if(indices[0] != -1 && !string.IsNullOrEmpty(cell = columns[indices[0]])) 
            {
                instance.StageLevel = int.Parse(cell);
            }
            
            if(indices[1] != -1 && !string.IsNullOrEmpty(cell = columns[indices[1]])) 
            {
                // ElementType accepts a member name matched case-sensitively, or an integer
                // string; any other text throws ArgumentException.
                instance.ElementType = (ElementType)Enum.Parse(typeof(ElementType), cell);
            }
            
            if(indices[2] != -1 && !string.IsNullOrEmpty(cell = columns[indices[2]])) 
            {
                instance.RecommendLevel = int.Parse(cell);
            }
            
            if(indices[3] != -1 && !string.IsNullOrEmpty(cell = columns[indices[3]])) 
            {
                instance.Id = int.Parse(cell);
            }
            
			// An exception in any cell above leaves this row out, since Add is reached only after
			// every member has parsed.
			result.Add(instance);
		}
	}
}
