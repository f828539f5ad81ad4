/*
 * Reads each CSV row of the reward config table into a RewardConfigInfo, with Reward taken from a
 * JSON object cell, and adds it to the inherited result under its Id. Initialize has to run before
 * Process, since it allocates and fills the column positions that Process uses.
 */
using System;
using System.Collections.Generic;
using Config;
using Config.Parser;
using Config.Helper;

namespace Common
{
    public class RewardConfigInfoDeserializer : KeyCsvDeserializer <RewardConfigInfo, int>
    {
        private int[] indices;

        public override void Initialize(string[] columnNames)
        {
            indices = new int[2];
			indices[0] = Array.IndexOf(columnNames, "Id");
			// Left as -1 when missing; Process then leaves the field at its default.
			if (indices[0] == -1)
			{
				Log.Warn("类{0}的成员{1}在配置表中没有对应的列", typeof(RewardConfigInfo), "Id");
			}

			indices[1] = Array.IndexOf(columnNames, "Reward");
			if (indices[1] == -1)
			{
				Log.Warn("类{0}的成员{1}在配置表中没有对应的列", typeof(RewardConfigInfo), "Reward");
			}

        }

        public override void Process(string[] columns)
        {
            RewardConfigInfo info = new RewardConfigInfo();
            string str;
            if (indices[0] != -1 && !String.IsNullOrEmpty(str = columns[indices[0]]))
                info.Id = int.Parse(str);
            if (indices[1] != -1 && !String.IsNullOrEmpty(str = columns[indices[1]]))
                info.Reward = JsonHelper.FromJson<Dictionary<int, int> >(str.Replace("\"\"", "\""));

            result.Add(info.Id, info);
        }
    }
}
