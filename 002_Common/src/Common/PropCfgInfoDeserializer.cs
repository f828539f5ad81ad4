/*
 * Turns a CSV table of property settings into PropCfgInfo objects keyed by PropType. Initialize
 * finds the six expected headers once and warns for any that are missing. Process then parses each
 * row's enum, text, boolean and integer cells and adds the object to the inherited result.
 * Initialize must precede Process, since Process uses its indices.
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
	/// Entries are keyed by the PropType enum parsed from each row.
	/// </summary>
	public class PropCfgInfoDeserializer : KeyCsvDeserializer<PropCfgInfo, PropType>
	{
	    /// <summary>
	    /// Holds six slots in the order PropType, Name, Catalog, Float, Percent, DefValue, with -1
	    /// for any header not found.
	    /// </summary>
	    private int[] indices;
		
		public override void Initialize(string[] columnNames)
		{
		    indices = new int[6];
            indices[0] = Array.IndexOf(columnNames, "PropType");
            if (indices[0] == -1)
            {
                Log.Warn("类{0}的成员{1}在配置表中没有对应的列", typeof(PropCfgInfo), "PropType");
            }
            indices[1] = Array.IndexOf(columnNames, "Name");
            if (indices[1] == -1)
            {
                Log.Warn("类{0}的成员{1}在配置表中没有对应的列", typeof(PropCfgInfo), "Name");
            }
            indices[2] = Array.IndexOf(columnNames, "Catalog");
            if (indices[2] == -1)
            {
                Log.Warn("类{0}的成员{1}在配置表中没有对应的列", typeof(PropCfgInfo), "Catalog");
            }
            indices[3] = Array.IndexOf(columnNames, "Float");
            if (indices[3] == -1)
            {
                Log.Warn("类{0}的成员{1}在配置表中没有对应的列", typeof(PropCfgInfo), "Float");
            }
            indices[4] = Array.IndexOf(columnNames, "Percent");
            if (indices[4] == -1)
            {
                Log.Warn("类{0}的成员{1}在配置表中没有对应的列", typeof(PropCfgInfo), "Percent");
            }
            indices[5] = Array.IndexOf(columnNames, "DefValue");
            if (indices[5] == -1)
            {
                Log.Warn("类{0}的成员{1}在配置表中没有对应的列", typeof(PropCfgInfo), "DefValue");
            }
		}
		
		/// <summary>
		/// Cells that are missing or empty are skipped, so the member keeps its initial value. A
		/// non-empty cell that fails to parse throws, and the row is not added.
		/// </summary>
		public override void Process(string[] columns)
		{
		    PropCfgInfo instance = new PropCfgInfo();
		    string item;
            if (indices[0] != -1 && !string.IsNullOrEmpty(item = columns[indices[0]]))
            {
                instance.PropType = (PropType)   Enum.Parse(typeof(PropType), item);
            }
            if (indices[1] != -1 && !string.IsNullOrEmpty(item = columns[indices[1]]))
            {
                instance.Name = item;
            }
            if (indices[2] != -1 && !string.IsNullOrEmpty(item = columns[indices[2]]))
            {
                // Catalog is parsed into PropCatalog, a different enum from the key, with the same
                // case-sensitive name or numeric rules.
                instance.Catalog = (PropCatalog)   Enum.Parse(typeof(PropCatalog), item);
            }
            if (indices[3] != -1 && !string.IsNullOrEmpty(item = columns[indices[3]]))
            {
                // The Float and Percent flags accept only true or false, in any letter case.
                instance.Float = bool.Parse(item);
            }
            if (indices[4] != -1 && !string.IsNullOrEmpty(item = columns[indices[4]]))
            {
                instance.Percent = bool.Parse(item);
            }
            if (indices[5] != -1 && !string.IsNullOrEmpty(item = columns[indices[5]]))
            {
                instance.DefValue = int.Parse(item );
            }
			// A row with an empty PropType cell is added under the enum's initial value.
			result.Add(instance.PropType, instance);
			
		}
	}
}
