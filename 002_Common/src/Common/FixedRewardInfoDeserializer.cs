/*
 * Builds FixedRewardInfo objects, keyed by Id, from CSV rows holding an Id, a JSON Reward map and
 * a CanGetTimes count. Initialize must run first to map those columns to positions, and Process
 * reads each row using them.
 */
using System;
using System.Collections.Generic;
using Config;
using Config.Helper;
using Config.Parser;

namespace Common
{
	public class FixedRewardInfoDeserializer : KeyCsvDeserializer<FixedRewardInfo, int>
	{
        /// <summary>
        /// Positions of Id, Reward and CanGetTimes, or -1 for a column the header lacks.
        /// </summary>
        private int[] indices;

		public override void Initialize(string[] columnNames)
		{
            indices = new int[3];
            indices[0] = Array.IndexOf(columnNames, "Id");
            if(indices[0] == -1)
            {
                Log.Warn("类{0}的成员{1}在配置表中没有对应的列", typeof(FixedRewardInfo), "Id");
            }
            indices[1] = Array.IndexOf(columnNames, "Reward");
            if(indices[1] == -1)
            {
                Log.Warn("类{0}的成员{1}在配置表中没有对应的列", typeof(FixedRewardInfo), "Reward");
            }
            indices[2] = Array.IndexOf(columnNames, "CanGetTimes");
            if(indices[2] == -1)
            {
                Log.Warn("类{0}的成员{1}在配置表中没有对应的列", typeof(FixedRewardInfo), "CanGetTimes");
            }
		}

		public override void Process(string[] columns)
		{
            var instance = new FixedRewardInfo();
            string cell;
            
            if(indices[0] != -1 && !string.IsNullOrEmpty(cell = columns[indices[0]])) 
            {
                instance.Id = int.Parse(cell);
            }
            
            if(indices[1] != -1 && !string.IsNullOrEmpty(cell = columns[indices[1]])) 
            {
                // A cell stored as {""101"":2} becomes {"101":2} after the replace; JsonHelper
                // then reads it as an int-to-int dictionary.
                instance.Reward = JsonHelper.FromJson<Dictionary<int, int>>(cell.Replace("\"\"", "\""));
            }
            
            if(indices[2] != -1 && !string.IsNullOrEmpty(cell = columns[indices[2]])) 
            {
                instance.CanGetTimes = int.Parse(cell);
            }
            
			// A blank or missing Id cell does not skip the row; it is added under the instance's
			// initial Id.
			result.Add(instance.Id, instance);
		}
	}
}
