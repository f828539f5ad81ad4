/*
 * Reads each row of the stage monster array monster table into a StageMonsterArrayMonsterInfo and
 * adds it to the inherited result under its Id. Initialize records the header positions of the
 * four columns. Process then reads every row through them, mixing integer, enum, invariant float
 * and JSON list parsing.
 */
using System;
using System.Collections.Generic;
using Config;
using Config.Parser;
using Config.Helper;

namespace Common
{
    public class StageMonsterArrayMonsterInfoDeserializer : KeyCsvDeserializer <StageMonsterArrayMonsterInfo, int>
    {
        private int[] indices;

        public override void Initialize(string[] columnNames)
        {
            indices = new int[4];
			// A missing column stays -1, and Process then leaves its field at the default.
			indices[0] = Array.IndexOf(columnNames, "Id");
			if (indices[0] == -1)
			{
				Log.Warn("类{0}的成员{1}在配置表中没有对应的列", typeof(StageMonsterArrayMonsterInfo), "Id");
			}

			indices[1] = Array.IndexOf(columnNames, "MonsterArrayType");
			if (indices[1] == -1)
			{
				Log.Warn("类{0}的成员{1}在配置表中没有对应的列", typeof(StageMonsterArrayMonsterInfo), "MonsterArrayType");
			}

			indices[2] = Array.IndexOf(columnNames, "UnlockLevel");
			if (indices[2] == -1)
			{
				Log.Warn("类{0}的成员{1}在配置表中没有对应的列", typeof(StageMonsterArrayMonsterInfo), "UnlockLevel");
			}

			indices[3] = Array.IndexOf(columnNames, "RewardRules");
			if (indices[3] == -1)
			{
				Log.Warn("类{0}的成员{1}在配置表中没有对应的列", typeof(StageMonsterArrayMonsterInfo), "RewardRules");
			}

        }

        public override void Process(string[] columns)
        {
            StageMonsterArrayMonsterInfo info = new StageMonsterArrayMonsterInfo();
            string str;
            if (indices[0] != -1 && !String.IsNullOrEmpty(str = columns[indices[0]]))
                info.Id = int.Parse(str);
            if (indices[1] != -1 && !String.IsNullOrEmpty(str = columns[indices[1]]))
                info.MonsterArrayType = (MonsterArrayType)Enum.Parse(typeof(MonsterArrayType), str);
            // The invariant culture makes 2.5 parse as two and a half on any machine.
            if (indices[2] != -1 && !String.IsNullOrEmpty(str = columns[indices[2]]))
                info.UnlockLevel = float.Parse(str, System.Globalization.CultureInfo.InvariantCulture);
            if (indices[3] != -1 && !String.IsNullOrEmpty(str = columns[indices[3]]))
                info.RewardRules = JsonHelper.FromJson<List<int> >(str.Replace("\"\"", "\""));

            result.Add(info.Id, info);
        }
    }
}
