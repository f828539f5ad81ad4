/*
 * Turns each row of the stage entry table into a StageEntryInfo and adds it to the inherited
 * result keyed by StageId. Initialize finds the five columns in the header first. Process then
 * parses four integers and a Direction from each row.
 */
using System;
using Config;
using Config.Parser;
using Config.Helper;

namespace Common
{
    public class StageEntryInfoDeserializer : KeyCsvDeserializer <StageEntryInfo, int>
    {
        private int[] indices;

        public override void Initialize(string[] columnNames)
        {
            indices = new int[5];
			indices[0] = Array.IndexOf(columnNames, "StageId");
			// A missing column stays -1, and Process then leaves its field at the default.
			if (indices[0] == -1)
			{
				Log.Warn("类{0}的成员{1}在配置表中没有对应的列", typeof(StageEntryInfo), "StageId");
			}

			indices[1] = Array.IndexOf(columnNames, "Faction");
			if (indices[1] == -1)
			{
				Log.Warn("类{0}的成员{1}在配置表中没有对应的列", typeof(StageEntryInfo), "Faction");
			}

			indices[2] = Array.IndexOf(columnNames, "PosX");
			if (indices[2] == -1)
			{
				Log.Warn("类{0}的成员{1}在配置表中没有对应的列", typeof(StageEntryInfo), "PosX");
			}

			indices[3] = Array.IndexOf(columnNames, "PosY");
			if (indices[3] == -1)
			{
				Log.Warn("类{0}的成员{1}在配置表中没有对应的列", typeof(StageEntryInfo), "PosY");
			}

			indices[4] = Array.IndexOf(columnNames, "Rot");
			if (indices[4] == -1)
			{
				Log.Warn("类{0}的成员{1}在配置表中没有对应的列", typeof(StageEntryInfo), "Rot");
			}

        }

        public override void Process(string[] columns)
        {
            StageEntryInfo info = new StageEntryInfo();
            string str;
            if (indices[0] != -1 && !String.IsNullOrEmpty(str = columns[indices[0]]))
                info.StageId = int.Parse(str);
            if (indices[1] != -1 && !String.IsNullOrEmpty(str = columns[indices[1]]))
                info.Faction = int.Parse(str);
            // Positions are read with int.Parse, so a decimal coordinate such as 1.5 throws
            // FormatException.
            if (indices[2] != -1 && !String.IsNullOrEmpty(str = columns[indices[2]]))
                info.PosX = int.Parse(str);
            if (indices[3] != -1 && !String.IsNullOrEmpty(str = columns[indices[3]]))
                info.PosY = int.Parse(str);
            if (indices[4] != -1 && !String.IsNullOrEmpty(str = columns[indices[4]]))
                info.Rot = (Direction)Enum.Parse(typeof(Direction), str);

            result.Add(info.StageId, info);
        }
    }
}
