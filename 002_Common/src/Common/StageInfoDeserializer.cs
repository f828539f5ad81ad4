/*
 * Builds one StageInfo per CSV row of the stage table and adds it to the inherited result under
 * its Id. Initialize maps the twenty-three field names to header positions once. Process walks the
 * same twenty-three slots for each row and picks a parser per field: int.Parse, invariant
 * float.Parse, bool.Parse, Enum.Parse for StageType and StageResetType, the raw text for Icon, and
 * JsonHelper for the cost, award and monster cells. An empty or absent cell leaves that field at
 * whatever a new StageInfo holds.
 */
using System;
using System.Collections.Generic;
using Config;
using Config.Parser;
using Config.Helper;

namespace Common
{
    public class StageInfoDeserializer : KeyCsvDeserializer <StageInfo, int>
    {
        /// <summary>
        /// Holds twenty-three slots, one per StageInfo field in lookup order. The array size, the
        /// Initialize lookups and the Process checks must all change together when a column is
        /// added. Otherwise a slot is left at 0 and reads the header's first column.
        /// </summary>
        private int[] indices;

        /// <summary>
        /// Array.IndexOf matches names exactly, case included, and returns the first match. If a
        /// header repeats a name, the first copy feeds the field.
        /// </summary>
        public override void Initialize(string[] columnNames)
        {
            indices = new int[23];
			indices[0] = Array.IndexOf(columnNames, "Id");
			// Each missing column stays -1, and Process then leaves its field at the default.
			if (indices[0] == -1)
			{
				Log.Warn("类{0}的成员{1}在配置表中没有对应的列", typeof(StageInfo), "Id");
			}

			indices[1] = Array.IndexOf(columnNames, "Type");
			if (indices[1] == -1)
			{
				Log.Warn("类{0}的成员{1}在配置表中没有对应的列", typeof(StageInfo), "Type");
			}

			indices[2] = Array.IndexOf(columnNames, "Icon");
			if (indices[2] == -1)
			{
				Log.Warn("类{0}的成员{1}在配置表中没有对应的列", typeof(StageInfo), "Icon");
			}

			indices[3] = Array.IndexOf(columnNames, "PreStage");
			if (indices[3] == -1)
			{
				Log.Warn("类{0}的成员{1}在配置表中没有对应的列", typeof(StageInfo), "PreStage");
			}

			indices[4] = Array.IndexOf(columnNames, "GameId");
			if (indices[4] == -1)
			{
				Log.Warn("类{0}的成员{1}在配置表中没有对应的列", typeof(StageInfo), "GameId");
			}

			indices[5] = Array.IndexOf(columnNames, "Level");
			if (indices[5] == -1)
			{
				Log.Warn("类{0}的成员{1}在配置表中没有对应的列", typeof(StageInfo), "Level");
			}

			indices[6] = Array.IndexOf(columnNames, "Repeat");
			if (indices[6] == -1)
			{
				Log.Warn("类{0}的成员{1}在配置表中没有对应的列", typeof(StageInfo), "Repeat");
			}

			indices[7] = Array.IndexOf(columnNames, "Reset");
			if (indices[7] == -1)
			{
				Log.Warn("类{0}的成员{1}在配置表中没有对应的列", typeof(StageInfo), "Reset");
			}

			indices[8] = Array.IndexOf(columnNames, "FirstUserStart");
			if (indices[8] == -1)
			{
				Log.Warn("类{0}的成员{1}在配置表中没有对应的列", typeof(StageInfo), "FirstUserStart");
			}

			indices[9] = Array.IndexOf(columnNames, "FirstCost");
			if (indices[9] == -1)
			{
				Log.Warn("类{0}的成员{1}在配置表中没有对应的列", typeof(StageInfo), "FirstCost");
			}

			indices[10] = Array.IndexOf(columnNames, "FirstAwards");
			if (indices[10] == -1)
			{
				Log.Warn("类{0}的成员{1}在配置表中没有对应的列", typeof(StageInfo), "FirstAwards");
			}

			indices[11] = Array.IndexOf(columnNames, "FirstCanFastforward");
			if (indices[11] == -1)
			{
				Log.Warn("类{0}的成员{1}在配置表中没有对应的列", typeof(StageInfo), "FirstCanFastforward");
			}

			indices[12] = Array.IndexOf(columnNames, "RepeatUserStart");
			if (indices[12] == -1)
			{
				Log.Warn("类{0}的成员{1}在配置表中没有对应的列", typeof(StageInfo), "RepeatUserStart");
			}

			indices[13] = Array.IndexOf(columnNames, "RepeatCost");
			if (indices[13] == -1)
			{
				Log.Warn("类{0}的成员{1}在配置表中没有对应的列", typeof(StageInfo), "RepeatCost");
			}

			indices[14] = Array.IndexOf(columnNames, "RepeatAwards");
			if (indices[14] == -1)
			{
				Log.Warn("类{0}的成员{1}在配置表中没有对应的列", typeof(StageInfo), "RepeatAwards");
			}

			indices[15] = Array.IndexOf(columnNames, "RepeatMopUp");
			if (indices[15] == -1)
			{
				Log.Warn("类{0}的成员{1}在配置表中没有对应的列", typeof(StageInfo), "RepeatMopUp");
			}

			indices[16] = Array.IndexOf(columnNames, "MonsterAward");
			if (indices[16] == -1)
			{
				Log.Warn("类{0}的成员{1}在配置表中没有对应的列", typeof(StageInfo), "MonsterAward");
			}

			indices[17] = Array.IndexOf(columnNames, "RepeatCanFastforward");
			if (indices[17] == -1)
			{
				Log.Warn("类{0}的成员{1}在配置表中没有对应的列", typeof(StageInfo), "RepeatCanFastforward");
			}

			indices[18] = Array.IndexOf(columnNames, "FaildReward");
			if (indices[18] == -1)
			{
				Log.Warn("类{0}的成员{1}在配置表中没有对应的列", typeof(StageInfo), "FaildReward");
			}

			indices[19] = Array.IndexOf(columnNames, "ArrayId");
			if (indices[19] == -1)
			{
				Log.Warn("类{0}的成员{1}在配置表中没有对应的列", typeof(StageInfo), "ArrayId");
			}

			indices[20] = Array.IndexOf(columnNames, "MonsterIds");
			if (indices[20] == -1)
			{
				Log.Warn("类{0}的成员{1}在配置表中没有对应的列", typeof(StageInfo), "MonsterIds");
			}

			indices[21] = Array.IndexOf(columnNames, "ShowEndUI");
			if (indices[21] == -1)
			{
				Log.Warn("类{0}的成员{1}在配置表中没有对应的列", typeof(StageInfo), "ShowEndUI");
			}

			indices[22] = Array.IndexOf(columnNames, "DefMonsterViewRange");
			if (indices[22] == -1)
			{
				Log.Warn("类{0}的成员{1}在配置表中没有对应的列", typeof(StageInfo), "DefMonsterViewRange");
			}

        }

        /// <summary>
        /// Initialize must have run first. Each row needs at least as many cells as the highest
        /// recorded position, or indexing throws IndexOutOfRangeException.
        /// </summary>
        public override void Process(string[] columns)
        {
            StageInfo info = new StageInfo();
            string str;
            if (indices[0] != -1 && !String.IsNullOrEmpty(str = columns[indices[0]]))
                info.Id = int.Parse(str);
            if (indices[1] != -1 && !String.IsNullOrEmpty(str = columns[indices[1]]))
                info.Type = (StageType)Enum.Parse(typeof(StageType), str);
            if (indices[2] != -1 && !String.IsNullOrEmpty(str = columns[indices[2]]))
                info.Icon = str;
            if (indices[3] != -1 && !String.IsNullOrEmpty(str = columns[indices[3]]))
                info.PreStage = int.Parse(str);
            if (indices[4] != -1 && !String.IsNullOrEmpty(str = columns[indices[4]]))
                info.GameId = int.Parse(str);
            if (indices[5] != -1 && !String.IsNullOrEmpty(str = columns[indices[5]]))
                info.Level = float.Parse(str, System.Globalization.CultureInfo.InvariantCulture);
            if (indices[6] != -1 && !String.IsNullOrEmpty(str = columns[indices[6]]))
                info.Repeat = int.Parse(str);
            if (indices[7] != -1 && !String.IsNullOrEmpty(str = columns[indices[7]]))
                info.Reset = (StageResetType)Enum.Parse(typeof(StageResetType), str);
            if (indices[8] != -1 && !String.IsNullOrEmpty(str = columns[indices[8]]))
                info.FirstUserStart = bool.Parse(str);
            if (indices[9] != -1 && !String.IsNullOrEmpty(str = columns[indices[9]]))
                info.FirstCost = JsonHelper.FromJson<Dictionary<int, int> >(str.Replace("\"\"", "\""));
            if (indices[10] != -1 && !String.IsNullOrEmpty(str = columns[indices[10]]))
                info.FirstAwards = JsonHelper.FromJson<List<int> >(str.Replace("\"\"", "\""));
            if (indices[11] != -1 && !String.IsNullOrEmpty(str = columns[indices[11]]))
                info.FirstCanFastforward = bool.Parse(str);
            if (indices[12] != -1 && !String.IsNullOrEmpty(str = columns[indices[12]]))
                info.RepeatUserStart = bool.Parse(str);
            if (indices[13] != -1 && !String.IsNullOrEmpty(str = columns[indices[13]]))
                info.RepeatCost = JsonHelper.FromJson<Dictionary<int, int> >(str.Replace("\"\"", "\""));
            if (indices[14] != -1 && !String.IsNullOrEmpty(str = columns[indices[14]]))
                info.RepeatAwards = JsonHelper.FromJson<List<int> >(str.Replace("\"\"", "\""));
            if (indices[15] != -1 && !String.IsNullOrEmpty(str = columns[indices[15]]))
                info.RepeatMopUp = bool.Parse(str);
            if (indices[16] != -1 && !String.IsNullOrEmpty(str = columns[indices[16]]))
                info.MonsterAward = bool.Parse(str);
            if (indices[17] != -1 && !String.IsNullOrEmpty(str = columns[indices[17]]))
                info.RepeatCanFastforward = bool.Parse(str);
            if (indices[18] != -1 && !String.IsNullOrEmpty(str = columns[indices[18]]))
                info.FaildReward = JsonHelper.FromJson<Dictionary<int, int> >(str.Replace("\"\"", "\""));
            if (indices[19] != -1 && !String.IsNullOrEmpty(str = columns[indices[19]]))
                info.ArrayId = int.Parse(str);
            if (indices[20] != -1 && !String.IsNullOrEmpty(str = columns[indices[20]]))
                info.MonsterIds = JsonHelper.FromJson<List<int> >(str.Replace("\"\"", "\""));
            if (indices[21] != -1 && !String.IsNullOrEmpty(str = columns[indices[21]]))
                info.ShowEndUI = bool.Parse(str);
            if (indices[22] != -1 && !String.IsNullOrEmpty(str = columns[indices[22]]))
                info.DefMonsterViewRange = int.Parse(str);

            // Rows with an empty or absent Id keep 0 and go under key 0 in result.
            result.Add(info.Id, info);
        }
    }
}
