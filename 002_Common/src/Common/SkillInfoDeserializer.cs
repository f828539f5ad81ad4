/*
 * Maps each CSV row of the skill table to a SkillInfo and adds it to the inherited result, keyed
 * by ClassId rather than by an Id column. Initialize must be called with the header before any
 * Process call; it records where each of the seven named columns sits, and Process reads every row
 * through those positions. Three columns are plain integers. The other four hold JSON, which has
 * its CSV quoting undone before JsonHelper parses it into lists or a PropType dictionary.
 */
using System;
using System.Collections.Generic;
using Config;
using Config.Parser;
using Config.Helper;

namespace Common
{
    public class SkillInfoDeserializer : KeyCsvDeserializer <SkillInfo, int>
    {
        /// <summary>
        /// Holds header positions in lookup order, with -1 for a missing column. It is null until
        /// Initialize runs, so calling Process before Initialize throws NullReferenceException.
        /// </summary>
        private int[] indices;

        public override void Initialize(string[] columnNames)
        {
            indices = new int[7];
			indices[0] = Array.IndexOf(columnNames, "ClassId");
			// A missing ClassId leaves every row keyed 0.
			if (indices[0] == -1)
			{
				Log.Warn("类{0}的成员{1}在配置表中没有对应的列", typeof(SkillInfo), "ClassId");
			}

			indices[1] = Array.IndexOf(columnNames, "EcEntityId");
			if (indices[1] == -1)
			{
				Log.Warn("类{0}的成员{1}在配置表中没有对应的列", typeof(SkillInfo), "EcEntityId");
			}

			indices[2] = Array.IndexOf(columnNames, "PassivePropId");
			if (indices[2] == -1)
			{
				Log.Warn("类{0}的成员{1}在配置表中没有对应的列", typeof(SkillInfo), "PassivePropId");
			}

			indices[3] = Array.IndexOf(columnNames, "PassivePropFactors");
			if (indices[3] == -1)
			{
				Log.Warn("类{0}的成员{1}在配置表中没有对应的列", typeof(SkillInfo), "PassivePropFactors");
			}

			indices[4] = Array.IndexOf(columnNames, "PassiveStatusIdList");
			if (indices[4] == -1)
			{
				Log.Warn("类{0}的成员{1}在配置表中没有对应的列", typeof(SkillInfo), "PassiveStatusIdList");
			}

			indices[5] = Array.IndexOf(columnNames, "ViewPropEntities");
			if (indices[5] == -1)
			{
				Log.Warn("类{0}的成员{1}在配置表中没有对应的列", typeof(SkillInfo), "ViewPropEntities");
			}

			indices[6] = Array.IndexOf(columnNames, "ViewPropBlackList");
			if (indices[6] == -1)
			{
				Log.Warn("类{0}的成员{1}在配置表中没有对应的列", typeof(SkillInfo), "ViewPropBlackList");
			}

        }

        public override void Process(string[] columns)
        {
            SkillInfo info = new SkillInfo();
            string str;
            if (indices[0] != -1 && !String.IsNullOrEmpty(str = columns[indices[0]]))
                info.ClassId = int.Parse(str);
            if (indices[1] != -1 && !String.IsNullOrEmpty(str = columns[indices[1]]))
                info.EcEntityId = int.Parse(str);
            if (indices[2] != -1 && !String.IsNullOrEmpty(str = columns[indices[2]]))
                info.PassivePropId = int.Parse(str);
            if (indices[3] != -1 && !String.IsNullOrEmpty(str = columns[indices[3]]))
                info.PassivePropFactors = JsonHelper.FromJson<Dictionary<PropType, int> >(str.Replace("\"\"", "\""));
            if (indices[4] != -1 && !String.IsNullOrEmpty(str = columns[indices[4]]))
                info.PassiveStatusIdList = JsonHelper.FromJson<List<int> >(str.Replace("\"\"", "\""));
            if (indices[5] != -1 && !String.IsNullOrEmpty(str = columns[indices[5]]))
                info.ViewPropEntities = JsonHelper.FromJson<List<int> >(str.Replace("\"\"", "\""));
            if (indices[6] != -1 && !String.IsNullOrEmpty(str = columns[indices[6]]))
                info.ViewPropBlackList = JsonHelper.FromJson<List<string> >(str.Replace("\"\"", "\""));

            result.Add(info.ClassId, info);
        }
    }
}
