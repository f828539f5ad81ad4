/*
 * Builds one RewardRuleInfo per CSV row of the reward rule table and adds it to the inherited
 * result under its Id. Initialize looks up the nine column names once and stores their header
 * positions in indices. Process then reads each row by those positions, so Initialize must first
 * have run on the same table's header. Scalar cells go through int.Parse or float.Parse, while the
 * list and dictionary cells hold JSON whose doubled CSV quotes are collapsed before JsonHelper
 * reads it.
 */
using System;
using System.Collections.Generic;
using Config;
using Config.Parser;
using Config.Helper;

namespace Common
{
    public class RewardRuleInfoDeserializer : KeyCsvDeserializer <RewardRuleInfo, int>
    {
        /// <summary>
        /// Position k belongs to the k-th name looked up in Initialize and to the k-th check in
        /// Process. Adding a column means extending the array size and both lists in step.
        /// </summary>
        private int[] indices;

        public override void Initialize(string[] columnNames)
        {
            indices = new int[9];
			indices[0] = Array.IndexOf(columnNames, "Id");
			// Every missing column leaves -1, and Process then leaves its field at the default.
			if (indices[0] == -1)
			{
				Log.Warn("类{0}的成员{1}在配置表中没有对应的列", typeof(RewardRuleInfo), "Id");
			}

			indices[1] = Array.IndexOf(columnNames, "Percent");
			if (indices[1] == -1)
			{
				Log.Warn("类{0}的成员{1}在配置表中没有对应的列", typeof(RewardRuleInfo), "Percent");
			}

			indices[2] = Array.IndexOf(columnNames, "IdList");
			if (indices[2] == -1)
			{
				Log.Warn("类{0}的成员{1}在配置表中没有对应的列", typeof(RewardRuleInfo), "IdList");
			}

			indices[3] = Array.IndexOf(columnNames, "WeightList");
			if (indices[3] == -1)
			{
				Log.Warn("类{0}的成员{1}在配置表中没有对应的列", typeof(RewardRuleInfo), "WeightList");
			}

			indices[4] = Array.IndexOf(columnNames, "CountList");
			if (indices[4] == -1)
			{
				Log.Warn("类{0}的成员{1}在配置表中没有对应的列", typeof(RewardRuleInfo), "CountList");
			}

			indices[5] = Array.IndexOf(columnNames, "LevelCountId");
			if (indices[5] == -1)
			{
				Log.Warn("类{0}的成员{1}在配置表中没有对应的列", typeof(RewardRuleInfo), "LevelCountId");
			}

			indices[6] = Array.IndexOf(columnNames, "IndexMininum");
			if (indices[6] == -1)
			{
				Log.Warn("类{0}的成员{1}在配置表中没有对应的列", typeof(RewardRuleInfo), "IndexMininum");
			}

			indices[7] = Array.IndexOf(columnNames, "QualityMininum");
			if (indices[7] == -1)
			{
				Log.Warn("类{0}的成员{1}在配置表中没有对应的列", typeof(RewardRuleInfo), "QualityMininum");
			}

			indices[8] = Array.IndexOf(columnNames, "PercentMininum");
			if (indices[8] == -1)
			{
				Log.Warn("类{0}的成员{1}在配置表中没有对应的列", typeof(RewardRuleInfo), "PercentMininum");
			}

        }

        /// <summary>
        /// A row shorter than the header throws IndexOutOfRangeException on the first column whose
        /// position it lacks. A non-numeric value in a scalar column throws from Parse.
        /// </summary>
        public override void Process(string[] columns)
        {
            RewardRuleInfo info = new RewardRuleInfo();
            string str;
            if (indices[0] != -1 && !String.IsNullOrEmpty(str = columns[indices[0]]))
                info.Id = int.Parse(str);
            if (indices[1] != -1 && !String.IsNullOrEmpty(str = columns[indices[1]]))
                info.Percent = float.Parse(str, System.Globalization.CultureInfo.InvariantCulture);
            if (indices[2] != -1 && !String.IsNullOrEmpty(str = columns[indices[2]]))
                info.IdList = JsonHelper.FromJson<List<int> >(str.Replace("\"\"", "\""));
            if (indices[3] != -1 && !String.IsNullOrEmpty(str = columns[indices[3]]))
                info.WeightList = JsonHelper.FromJson<List<int> >(str.Replace("\"\"", "\""));
            if (indices[4] != -1 && !String.IsNullOrEmpty(str = columns[indices[4]]))
                info.CountList = JsonHelper.FromJson<List<float> >(str.Replace("\"\"", "\""));
            if (indices[5] != -1 && !String.IsNullOrEmpty(str = columns[indices[5]]))
                info.LevelCountId = JsonHelper.FromJson<List<int> >(str.Replace("\"\"", "\""));
            if (indices[6] != -1 && !String.IsNullOrEmpty(str = columns[indices[6]]))
                info.IndexMininum = JsonHelper.FromJson<List<int> >(str.Replace("\"\"", "\""));
            if (indices[7] != -1 && !String.IsNullOrEmpty(str = columns[indices[7]]))
                info.QualityMininum = JsonHelper.FromJson<Dictionary<Quality, int> >(str.Replace("\"\"", "\""));
            if (indices[8] != -1 && !String.IsNullOrEmpty(str = columns[indices[8]]))
                info.PercentMininum = int.Parse(str);

            result.Add(info.Id, info);
        }
    }
}
