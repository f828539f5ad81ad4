/*
 * Turns each row of the stage monster array condition table into a StageMonsterArrayConditionInfo
 * with an Id and three MonsterArrayType values, and adds it to the inherited result under that Id.
 * Initialize must run on the header before Process, since Process reads cells only through the
 * positions Initialize records.
 */
using System;
using Config;
using Config.Parser;
using Config.Helper;

namespace Common
{
    public class StageMonsterArrayConditionInfoDeserializer : KeyCsvDeserializer <StageMonsterArrayConditionInfo, int>
    {
        private int[] indices;

        public override void Initialize(string[] columnNames)
        {
            indices = new int[4];
			// A missing column leaves -1 here, and Process then leaves its field at the default.
			indices[0] = Array.IndexOf(columnNames, "Id");
			if (indices[0] == -1)
			{
				Log.Warn("类{0}的成员{1}在配置表中没有对应的列", typeof(StageMonsterArrayConditionInfo), "Id");
			}

			indices[1] = Array.IndexOf(columnNames, "Type1");
			if (indices[1] == -1)
			{
				Log.Warn("类{0}的成员{1}在配置表中没有对应的列", typeof(StageMonsterArrayConditionInfo), "Type1");
			}

			indices[2] = Array.IndexOf(columnNames, "Type2");
			if (indices[2] == -1)
			{
				Log.Warn("类{0}的成员{1}在配置表中没有对应的列", typeof(StageMonsterArrayConditionInfo), "Type2");
			}

			indices[3] = Array.IndexOf(columnNames, "Type3");
			if (indices[3] == -1)
			{
				Log.Warn("类{0}的成员{1}在配置表中没有对应的列", typeof(StageMonsterArrayConditionInfo), "Type3");
			}

        }

        public override void Process(string[] columns)
        {
            StageMonsterArrayConditionInfo info = new StageMonsterArrayConditionInfo();
            string str;
            if (indices[0] != -1 && !String.IsNullOrEmpty(str = columns[indices[0]]))
                info.Id = int.Parse(str);
            // Each of the three type cells is parsed by Enum.Parse, which is case-sensitive and
            // takes a member name or a number. An unknown name throws ArgumentException, while an
            // empty cell leaves the field at its default.
            if (indices[1] != -1 && !String.IsNullOrEmpty(str = columns[indices[1]]))
                info.Type1 = (MonsterArrayType)Enum.Parse(typeof(MonsterArrayType), str);
            if (indices[2] != -1 && !String.IsNullOrEmpty(str = columns[indices[2]]))
                info.Type2 = (MonsterArrayType)Enum.Parse(typeof(MonsterArrayType), str);
            if (indices[3] != -1 && !String.IsNullOrEmpty(str = columns[indices[3]]))
                info.Type3 = (MonsterArrayType)Enum.Parse(typeof(MonsterArrayType), str);

            result.Add(info.Id, info);
        }
    }
}
