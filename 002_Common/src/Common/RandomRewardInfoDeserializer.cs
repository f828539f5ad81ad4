/*
 * Turns each CSV row of the random reward table into a RandomRewardInfo and adds it to the
 * inherited result under its Id. Initialize must run first, once per header: it finds each of the
 * seven column names in the header and records their positions in indices, which Process then
 * reads for every row. A cell is parsed only when its column exists and the cell is non-empty, so
 * absent data keeps the field's default.
 */
using System;
using System.Collections.Generic;
using Config;
using Config.Parser;
using Config.Helper;

namespace Common
{
    public class RandomRewardInfoDeserializer : KeyCsvDeserializer <RandomRewardInfo, int>
    {
        /// <summary>
        /// Slot k holds the header position of the k-th column looked up in Initialize, or -1 when
        /// it is absent. Process reads slot k for the same field, so the two lists must stay in the
        /// same order.
        /// </summary>
        private int[] indices;

        public override void Initialize(string[] columnNames)
        {
            indices = new int[7];
			indices[0] = Array.IndexOf(columnNames, "Id");
			// A missing column only warns and leaves -1 stored. Process then leaves its field at
			// the default.
			if (indices[0] == -1)
			{
				Log.Warn("类{0}的成员{1}在配置表中没有对应的列", typeof(RandomRewardInfo), "Id");
			}

			indices[1] = Array.IndexOf(columnNames, "ItemTypes");
			if (indices[1] == -1)
			{
				Log.Warn("类{0}的成员{1}在配置表中没有对应的列", typeof(RandomRewardInfo), "ItemTypes");
			}

			indices[2] = Array.IndexOf(columnNames, "Rank");
			if (indices[2] == -1)
			{
				Log.Warn("类{0}的成员{1}在配置表中没有对应的列", typeof(RandomRewardInfo), "Rank");
			}

			indices[3] = Array.IndexOf(columnNames, "IdList");
			if (indices[3] == -1)
			{
				Log.Warn("类{0}的成员{1}在配置表中没有对应的列", typeof(RandomRewardInfo), "IdList");
			}

			indices[4] = Array.IndexOf(columnNames, "MinCount");
			if (indices[4] == -1)
			{
				Log.Warn("类{0}的成员{1}在配置表中没有对应的列", typeof(RandomRewardInfo), "MinCount");
			}

			indices[5] = Array.IndexOf(columnNames, "MaxCount");
			if (indices[5] == -1)
			{
				Log.Warn("类{0}的成员{1}在配置表中没有对应的列", typeof(RandomRewardInfo), "MaxCount");
			}

			indices[6] = Array.IndexOf(columnNames, "LevelCountId");
			if (indices[6] == -1)
			{
				Log.Warn("类{0}的成员{1}在配置表中没有对应的列", typeof(RandomRewardInfo), "LevelCountId");
			}

        }

        public override void Process(string[] columns)
        {
            RandomRewardInfo info = new RandomRewardInfo();
            string str;
            if (indices[0] != -1 && !String.IsNullOrEmpty(str = columns[indices[0]]))
                info.Id = int.Parse(str);
            if (indices[1] != -1 && !String.IsNullOrEmpty(str = columns[indices[1]]))
                info.ItemTypes = JsonHelper.FromJson<List<ItemType> >(str.Replace("\"\"", "\""));
            if (indices[2] != -1 && !String.IsNullOrEmpty(str = columns[indices[2]]))
                info.Rank = int.Parse(str);
            if (indices[3] != -1 && !String.IsNullOrEmpty(str = columns[indices[3]]))
                info.IdList = JsonHelper.FromJson<List<int> >(str.Replace("\"\"", "\""));
            if (indices[4] != -1 && !String.IsNullOrEmpty(str = columns[indices[4]]))
                info.MinCount = int.Parse(str);
            if (indices[5] != -1 && !String.IsNullOrEmpty(str = columns[indices[5]]))
                info.MaxCount = int.Parse(str);
            if (indices[6] != -1 && !String.IsNullOrEmpty(str = columns[indices[6]]))
                info.LevelCountId = int.Parse(str);

            // Rows with an empty or absent Id keep 0, so they all go under key 0.
            result.Add(info.Id, info);
        }
    }
}
