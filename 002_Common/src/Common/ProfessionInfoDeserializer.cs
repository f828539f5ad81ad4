/*
 * Reads ProfessionInfo rows from a CSV table, keyed by the Profession enum. Each row links a
 * profession to six integer ids. Initialize runs once on the header to resolve seven column
 * positions and warns about any that are missing. Process then runs per row, parses each present
 * cell and adds the object to the inherited result. Process relies on the array that Initialize
 * fills, so Initialize comes first.
 */
using System;
using Config;
using Config.Parser;

// ReSharper disable RedundantUsingDirective
// ReSharper disable RedundantNameQualifier
// ReSharper disable InconsistentNaming
// ReSharper disable RedundantCast
// ReSharper disable PossibleNullReferenceException
// ReSharper disable PossibleInvalidOperationException

namespace Common
{
	/// <summary>
	/// The key type is the Profession enum, taken from the first mapped column.
	/// </summary>
	public class ProfessionInfoDeserializer : KeyCsvDeserializer<ProfessionInfo, Profession>
	{
	    /// <summary>
	    /// Slot 0 is Profession, and slots 1 to 6 hold the six id columns in the order they are
	    /// looked up below. Any slot may be -1.
	    /// </summary>
	    private int[] indices;
		
		/// <summary>
		/// Headers are matched exactly and case-sensitively, with the first match winning. A
		/// missing id column only warns, and that id stays unset in every row.
		/// </summary>
		public override void Initialize(string[] columnNames)
		{
		    indices = new int[7];
            indices[0] = Array.IndexOf(columnNames, "Profession");
            if (indices[0] == -1)
            {
                Log.Warn("类{0}的成员{1}在配置表中没有对应的列", typeof(ProfessionInfo), "Profession");
            }
            indices[1] = Array.IndexOf(columnNames, "LevelExpId");
            if (indices[1] == -1)
            {
                Log.Warn("类{0}的成员{1}在配置表中没有对应的列", typeof(ProfessionInfo), "LevelExpId");
            }
            indices[2] = Array.IndexOf(columnNames, "LevelPropId");
            if (indices[2] == -1)
            {
                Log.Warn("类{0}的成员{1}在配置表中没有对应的列", typeof(ProfessionInfo), "LevelPropId");
            }
            indices[3] = Array.IndexOf(columnNames, "LevelBattlePropId");
            if (indices[3] == -1)
            {
                Log.Warn("类{0}的成员{1}在配置表中没有对应的列", typeof(ProfessionInfo), "LevelBattlePropId");
            }
            indices[4] = Array.IndexOf(columnNames, "JingjiePropId");
            if (indices[4] == -1)
            {
                Log.Warn("类{0}的成员{1}在配置表中没有对应的列", typeof(ProfessionInfo), "JingjiePropId");
            }
            indices[5] = Array.IndexOf(columnNames, "JingjieBattlePropId");
            if (indices[5] == -1)
            {
                Log.Warn("类{0}的成员{1}在配置表中没有对应的列", typeof(ProfessionInfo), "JingjieBattlePropId");
            }
            indices[6] = Array.IndexOf(columnNames, "JingjieMapPropId");
            if (indices[6] == -1)
            {
                Log.Warn("类{0}的成员{1}在配置表中没有对应的列", typeof(ProfessionInfo), "JingjieMapPropId");
            }
		}
		
		/// <summary>
		/// Each non-empty cell must parse: a bad enum name or non-integer id throws, and the row is
		/// not added. Empty cells leave the member's initial value.
		/// </summary>
		public override void Process(string[] columns)
		{
		    ProfessionInfo instance = new ProfessionInfo();
		    string item;
            if (indices[0] != -1 && !string.IsNullOrEmpty(item = columns[indices[0]]))
            {
                // Enum.Parse accepts a case-sensitive name or a numeric string; a numeric string
                // is accepted even if it matches no named member.
                instance.Profession = (Profession)   Enum.Parse(typeof(Profession), item);
            }
            if (indices[1] != -1 && !string.IsNullOrEmpty(item = columns[indices[1]]))
            {
                instance.LevelExpId = int.Parse(item );
            }
            if (indices[2] != -1 && !string.IsNullOrEmpty(item = columns[indices[2]]))
            {
                instance.LevelPropId = int.Parse(item );
            }
            if (indices[3] != -1 && !string.IsNullOrEmpty(item = columns[indices[3]]))
            {
                instance.LevelBattlePropId = int.Parse(item );
            }
            if (indices[4] != -1 && !string.IsNullOrEmpty(item = columns[indices[4]]))
            {
                instance.JingjiePropId = int.Parse(item );
            }
            if (indices[5] != -1 && !string.IsNullOrEmpty(item = columns[indices[5]]))
            {
                instance.JingjieBattlePropId = int.Parse(item );
            }
            if (indices[6] != -1 && !string.IsNullOrEmpty(item = columns[indices[6]]))
            {
                instance.JingjieMapPropId = int.Parse(item );
            }
			// The profession parsed above is the key. A row with an empty Profession cell is added
			// under the enum's initial value.
			result.Add(instance.Profession, instance);
			
		}
	}
}
