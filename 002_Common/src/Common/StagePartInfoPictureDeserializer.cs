/*
 * Reads StagePartInfoPicture rows, each a WorldMapIndex and an Id, from a CSV config table. It
 * derives from CsvDeserializer and appends each instance to result without a key. Initialize must
 * run before Process to fill the column positions.
 */
using System;
using Config;
using Config.Helper;
using Config.Parser;

namespace Common
{
	public class StagePartInfoPictureDeserializer : CsvDeserializer<StagePartInfoPicture>
	{
        private int[] indices;

		public override void Initialize(string[] columnNames)
		{
            indices = new int[2];
            indices[0] = Array.IndexOf(columnNames, "WorldMapIndex");
            if(indices[0] == -1)
            {
                Log.Warn("类{0}的成员{1}在配置表中没有对应的列", typeof(StagePartInfoPicture), "WorldMapIndex");
            }
            indices[1] = Array.IndexOf(columnNames, "Id");
            if(indices[1] == -1)
            {
                Log.Warn("类{0}的成员{1}在配置表中没有对应的列", typeof(StagePartInfoPicture), "Id");
            }
		}

		public override void Process(string[] columns)
		{
            var instance = new StagePartInfoPicture();
            string cell;
            
            // Both members are integers, so a cell such as 1.5 makes int.Parse throw
            // FormatException.
            if(indices[0] != -1 && !string.IsNullOrEmpty(cell = columns[indices[0]])) 
            {
                instance.WorldMapIndex = int.Parse(cell);
            }
            
            if(indices[1] != -1 && !string.IsNullOrEmpty(cell = columns[indices[1]])) 
            {
                instance.Id = int.Parse(cell);
            }
            
			// No key is taken, so a row is added whether or not its Id cell was present.
			result.Add(instance);
		}
	}
}
