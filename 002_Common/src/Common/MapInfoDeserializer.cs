/*
 * Builds MapInfo objects from a CSV map table, keyed by ClassId. Initialize resolves five header
 * names to column positions and warns about any that are missing; Process then parses each row,
 * stores text fields unchanged, parses MapType as an enum and adds the object to the inherited
 * result. Initialize has to run before Process.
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
	public class MapInfoDeserializer : KeyCsvDeserializer<MapInfo, int>
	{
	    /// <summary>
	    /// Holds five slots in the order ClassId, Name, Icon, Desc, MapType, with -1 for an absent
	    /// header.
	    /// </summary>
	    private int[] indices;
		
		public override void Initialize(string[] columnNames)
		{
		    indices = new int[5];
            indices[0] = Array.IndexOf(columnNames, "ClassId");
            if (indices[0] == -1)
            {
                Log.Warn("类{0}的成员{1}在配置表中没有对应的列", typeof(MapInfo), "ClassId");
            }
            indices[1] = Array.IndexOf(columnNames, "Name");
            if (indices[1] == -1)
            {
                Log.Warn("类{0}的成员{1}在配置表中没有对应的列", typeof(MapInfo), "Name");
            }
            indices[2] = Array.IndexOf(columnNames, "Icon");
            if (indices[2] == -1)
            {
                Log.Warn("类{0}的成员{1}在配置表中没有对应的列", typeof(MapInfo), "Icon");
            }
            indices[3] = Array.IndexOf(columnNames, "Desc");
            if (indices[3] == -1)
            {
                Log.Warn("类{0}的成员{1}在配置表中没有对应的列", typeof(MapInfo), "Desc");
            }
            indices[4] = Array.IndexOf(columnNames, "MapType");
            if (indices[4] == -1)
            {
                Log.Warn("类{0}的成员{1}在配置表中没有对应的列", typeof(MapInfo), "MapType");
            }
		}
		
		/// <summary>
		/// Empty or missing cells are skipped. Name, Icon and Desc are stored as raw text, while
		/// ClassId and MapType must parse or the row is lost.
		/// </summary>
		public override void Process(string[] columns)
		{
		    MapInfo instance = new MapInfo();
		    string item;
            if (indices[0] != -1 && !string.IsNullOrEmpty(item = columns[indices[0]]))
            {
                instance.ClassId = int.Parse(item );
            }
            if (indices[1] != -1 && !string.IsNullOrEmpty(item = columns[indices[1]]))
            {
                instance.Name = item;
            }
            if (indices[2] != -1 && !string.IsNullOrEmpty(item = columns[indices[2]]))
            {
                instance.Icon = item;
            }
            if (indices[3] != -1 && !string.IsNullOrEmpty(item = columns[indices[3]]))
            {
                instance.Desc = item;
            }
            if (indices[4] != -1 && !string.IsNullOrEmpty(item = columns[indices[4]]))
            {
                // Enum.Parse takes a case-sensitive name or a numeric string. An unknown name
                // throws.
                instance.MapType = (MapType)   Enum.Parse(typeof(MapType), item);
            }
			// The int key is whatever ClassId holds after parsing.
			result.Add(instance.ClassId, instance);
			
		}
	}
}
