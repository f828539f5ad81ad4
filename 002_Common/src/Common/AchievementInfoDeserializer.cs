/*
 * Turns rows of a CSV config table into AchievementInfo objects keyed by their Id. Initialize runs
 * once with the header row. For each of the seven members it stores the position of the column
 * bearing that member's name, or -1 with a warning when the header has no such column. Process
 * then runs once per data row. It reads only cells whose column was found and that are non-empty,
 * parses each to the member's type, and adds the instance to the inherited result under its Id.
 * Initialize must run before Process, since Process reads the indices array that Initialize fills.
 */
using System;
using System.Collections.Generic;
using Config;
using Config.Helper;
using Config.Parser;

namespace Common
{
	public class AchievementInfoDeserializer : KeyCsvDeserializer<AchievementInfo, int>
	{
        /// <summary>
        /// Column positions in the fixed member order Id, GroupId, Desc, AchievementType,
        /// TaskClassId, CompleteTimes, Reward; -1 marks a member with no column.
        /// </summary>
        private int[] indices;

		/// <summary>
		/// Array.IndexOf compares names exactly and case-sensitively and returns the first match,
		/// so a header spelled id leaves Id unmapped.
		/// </summary>
		public override void Initialize(string[] columnNames)
		{
            indices = new int[7];
            indices[0] = Array.IndexOf(columnNames, "Id");
            if(indices[0] == -1)
            {
                Log.Warn("类{0}的成员{1}在配置表中没有对应的列", typeof(AchievementInfo), "Id");
            }
            indices[1] = Array.IndexOf(columnNames, "GroupId");
            if(indices[1] == -1)
            {
                Log.Warn("类{0}的成员{1}在配置表中没有对应的列", typeof(AchievementInfo), "GroupId");
            }
            indices[2] = Array.IndexOf(columnNames, "Desc");
            if(indices[2] == -1)
            {
                Log.Warn("类{0}的成员{1}在配置表中没有对应的列", typeof(AchievementInfo), "Desc");
            }
            indices[3] = Array.IndexOf(columnNames, "AchievementType");
            if(indices[3] == -1)
            {
                Log.Warn("类{0}的成员{1}在配置表中没有对应的列", typeof(AchievementInfo), "AchievementType");
            }
            indices[4] = Array.IndexOf(columnNames, "TaskClassId");
            if(indices[4] == -1)
            {
                Log.Warn("类{0}的成员{1}在配置表中没有对应的列", typeof(AchievementInfo), "TaskClassId");
            }
            indices[5] = Array.IndexOf(columnNames, "CompleteTimes");
            if(indices[5] == -1)
            {
                Log.Warn("类{0}的成员{1}在配置表中没有对应的列", typeof(AchievementInfo), "CompleteTimes");
            }
            indices[6] = Array.IndexOf(columnNames, "Reward");
            if(indices[6] == -1)
            {
                Log.Warn("类{0}的成员{1}在配置表中没有对应的列", typeof(AchievementInfo), "Reward");
            }
		}

		public override void Process(string[] columns)
		{
            var instance = new AchievementInfo();
            string cell;
            
            // The assignment inside the condition runs only when the column exists. A missing
            // column or an empty cell leaves the member as the new instance holds it. int.Parse
            // throws on text such as 1.0 or on a value beyond the int range, and a row shorter
            // than the header throws on the index.
            if(indices[0] != -1 && !string.IsNullOrEmpty(cell = columns[indices[0]])) 
            {
                instance.Id = int.Parse(cell);
            }
            
            if(indices[1] != -1 && !string.IsNullOrEmpty(cell = columns[indices[1]])) 
            {
                instance.GroupId = int.Parse(cell);
            }
            
            if(indices[2] != -1 && !string.IsNullOrEmpty(cell = columns[indices[2]])) 
            {
                instance.Desc = cell;
            }
            
            if(indices[3] != -1 && !string.IsNullOrEmpty(cell = columns[indices[3]])) 
            {
                // Enum.Parse takes a case-sensitive member name or an integer string, and throws
                // ArgumentException for an unknown name.
                instance.AchievementType = (AchievementType)Enum.Parse(typeof(AchievementType), cell);
            }
            
            if(indices[4] != -1 && !string.IsNullOrEmpty(cell = columns[indices[4]])) 
            {
                instance.TaskClassId = int.Parse(cell);
            }
            
            if(indices[5] != -1 && !string.IsNullOrEmpty(cell = columns[indices[5]])) 
            {
                instance.CompleteTimes = int.Parse(cell);
            }
            
            if(indices[6] != -1 && !string.IsNullOrEmpty(cell = columns[indices[6]])) 
            {
                // CSV escaping doubles quotes inside a field, so a cell holding {""1"":5} becomes
                // {"1":5} before the JSON parse.
                instance.Reward = JsonHelper.FromJson<Dictionary<int, int>>(cell.Replace("\"\"", "\""));
            }
            
			result.Add(instance.Id, instance);
		}
	}
}
