/*
 * Loads PlayerJingjieInfo rows from a CSV table, keyed by the Jingjie enum value in each row.
 * Initialize maps four header names to column positions with warnings for any that are missing,
 * and Process parses one row into an object and adds it to the inherited result. The Items cell
 * holds CSV-escaped JSON that is unescaped before parsing.
 */
using System;
using System.Collections.Generic;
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
	/// The key is the Jingjie enum parsed from the row, not an int.
	/// </summary>
	public class PlayerJingjieInfoDeserializer : KeyCsvDeserializer<PlayerJingjieInfo, Jingjie>
	{
	    /// <summary>
	    /// Holds four slots in the order Jingjie, LevelLimit, Items, SkillLevelLimit, with -1 for
	    /// any header not found.
	    /// </summary>
	    private int[] indices;
		
		public override void Initialize(string[] columnNames)
		{
		    indices = new int[4];
            indices[0] = Array.IndexOf(columnNames, "Jingjie");
            if (indices[0] == -1)
            {
                Log.Warn("类{0}的成员{1}在配置表中没有对应的列", typeof(PlayerJingjieInfo), "Jingjie");
            }
            indices[1] = Array.IndexOf(columnNames, "LevelLimit");
            if (indices[1] == -1)
            {
                Log.Warn("类{0}的成员{1}在配置表中没有对应的列", typeof(PlayerJingjieInfo), "LevelLimit");
            }
            indices[2] = Array.IndexOf(columnNames, "Items");
            if (indices[2] == -1)
            {
                Log.Warn("类{0}的成员{1}在配置表中没有对应的列", typeof(PlayerJingjieInfo), "Items");
            }
            indices[3] = Array.IndexOf(columnNames, "SkillLevelLimit");
            if (indices[3] == -1)
            {
                Log.Warn("类{0}的成员{1}在配置表中没有对应的列", typeof(PlayerJingjieInfo), "SkillLevelLimit");
            }
		}
		
		public override void Process(string[] columns)
		{
		    PlayerJingjieInfo instance = new PlayerJingjieInfo();
		    string item;
            if (indices[0] != -1 && !string.IsNullOrEmpty(item = columns[indices[0]]))
            {
                instance.Jingjie = (Jingjie)   Enum.Parse(typeof(Jingjie), item);
            }
            if (indices[1] != -1 && !string.IsNullOrEmpty(item = columns[indices[1]]))
            {
                instance.LevelLimit = int.Parse(item );
            }
            if (indices[2] != -1 && !string.IsNullOrEmpty(item = columns[indices[2]]))
            {
                // Doubled quotes from CSV escaping are collapsed before parsing. For example,
                // {""5"":2} becomes {"5":2}, which maps key 5 to 2.
                instance.Items = Config.Helper.JsonHelper.FromJson<Dictionary<int, int>>(item.Replace("\"\"", "\""));
            }
            if (indices[3] != -1 && !string.IsNullOrEmpty(item = columns[indices[3]]))
            {
                instance.SkillLevelLimit = int.Parse(item );
            }
			// An empty Jingjie cell leaves the key at the initial value of a new instance.
			result.Add(instance.Jingjie, instance);
			
		}
	}
}
