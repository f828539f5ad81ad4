/*
 * Reads each row of the skill rank table into a SkillRankInfo holding two integers and adds it to
 * the inherited result keyed by Rank. Initialize must first record both columns' header positions.
 */
using System;
using Config;
using Config.Parser;
using Config.Helper;

namespace Common
{
    public class SkillRankInfoDeserializer : KeyCsvDeserializer <SkillRankInfo, int>
    {
        private int[] indices;

        public override void Initialize(string[] columnNames)
        {
            indices = new int[2];
			indices[0] = Array.IndexOf(columnNames, "Rank");
			// A missing column leaves -1, and Process then leaves its field at the default.
			if (indices[0] == -1)
			{
				Log.Warn("类{0}的成员{1}在配置表中没有对应的列", typeof(SkillRankInfo), "Rank");
			}

			indices[1] = Array.IndexOf(columnNames, "Piece");
			if (indices[1] == -1)
			{
				Log.Warn("类{0}的成员{1}在配置表中没有对应的列", typeof(SkillRankInfo), "Piece");
			}

        }

        /// <summary>
        /// Both cells go through int.Parse, so text like 2.0 or a number beyond the int range
        /// throws.
        /// </summary>
        public override void Process(string[] columns)
        {
            SkillRankInfo info = new SkillRankInfo();
            string str;
            if (indices[0] != -1 && !String.IsNullOrEmpty(str = columns[indices[0]]))
                info.Rank = int.Parse(str);
            if (indices[1] != -1 && !String.IsNullOrEmpty(str = columns[indices[1]]))
                info.Piece = int.Parse(str);

            // A row with an empty or absent Rank keeps 0 and is added under key 0.
            result.Add(info.Rank, info);
        }
    }
}
