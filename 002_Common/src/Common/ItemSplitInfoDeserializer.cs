/*
 * Loads ItemSplitInfo rows from a CSV table, keyed by ClassId, with up to four material and count
 * pairs per row, all read as integers. Initialize resolves the nine header names to column
 * positions once and warns for each one that is missing. Process fills one object per row and adds
 * it to the inherited result. Process depends on the indices array that Initialize builds, so the
 * calls must come in that order.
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
	/// The int key for each row is read from its ClassId cell.
	/// </summary>
	public class ItemSplitInfoDeserializer : KeyCsvDeserializer<ItemSplitInfo, int>
	{
	    /// <summary>
	    /// Slot 0 is ClassId, followed by Material1, Count1 and so on up to Count4 in slot 8. A
	    /// slot holds -1 when its header is absent.
	    /// </summary>
	    private int[] indices;
		
		/// <summary>
		/// Array.IndexOf needs an exact, case-sensitive match. A header spelled "count1" therefore
		/// leaves slot 2 at -1, logs a warning, and Count1 is never filled.
		/// </summary>
		public override void Initialize(string[] columnNames)
		{
		    indices = new int[9];
            indices[0] = Array.IndexOf(columnNames, "ClassId");
            if (indices[0] == -1)
            {
                Log.Warn("类{0}的成员{1}在配置表中没有对应的列", typeof(ItemSplitInfo), "ClassId");
            }
            indices[1] = Array.IndexOf(columnNames, "Material1");
            if (indices[1] == -1)
            {
                Log.Warn("类{0}的成员{1}在配置表中没有对应的列", typeof(ItemSplitInfo), "Material1");
            }
            indices[2] = Array.IndexOf(columnNames, "Count1");
            if (indices[2] == -1)
            {
                Log.Warn("类{0}的成员{1}在配置表中没有对应的列", typeof(ItemSplitInfo), "Count1");
            }
            indices[3] = Array.IndexOf(columnNames, "Material2");
            if (indices[3] == -1)
            {
                Log.Warn("类{0}的成员{1}在配置表中没有对应的列", typeof(ItemSplitInfo), "Material2");
            }
            indices[4] = Array.IndexOf(columnNames, "Count2");
            if (indices[4] == -1)
            {
                Log.Warn("类{0}的成员{1}在配置表中没有对应的列", typeof(ItemSplitInfo), "Count2");
            }
            indices[5] = Array.IndexOf(columnNames, "Material3");
            if (indices[5] == -1)
            {
                Log.Warn("类{0}的成员{1}在配置表中没有对应的列", typeof(ItemSplitInfo), "Material3");
            }
            indices[6] = Array.IndexOf(columnNames, "Count3");
            if (indices[6] == -1)
            {
                Log.Warn("类{0}的成员{1}在配置表中没有对应的列", typeof(ItemSplitInfo), "Count3");
            }
            indices[7] = Array.IndexOf(columnNames, "Material4");
            if (indices[7] == -1)
            {
                Log.Warn("类{0}的成员{1}在配置表中没有对应的列", typeof(ItemSplitInfo), "Material4");
            }
            indices[8] = Array.IndexOf(columnNames, "Count4");
            if (indices[8] == -1)
            {
                Log.Warn("类{0}的成员{1}在配置表中没有对应的列", typeof(ItemSplitInfo), "Count4");
            }
		}
		
		/// <summary>
		/// Missing columns and empty cells are skipped, so the member keeps its initial value. A
		/// non-empty cell that int.Parse cannot read throws, and the row is not added.
		/// </summary>
		public override void Process(string[] columns)
		{
		    ItemSplitInfo instance = new ItemSplitInfo();
		    string item;
            // Because && short-circuits, columns is read only when the position is valid.
            if (indices[0] != -1 && !string.IsNullOrEmpty(item = columns[indices[0]]))
            {
                instance.ClassId = int.Parse(item );
            }
            if (indices[1] != -1 && !string.IsNullOrEmpty(item = columns[indices[1]]))
            {
                instance.Material1 = int.Parse(item );
            }
            if (indices[2] != -1 && !string.IsNullOrEmpty(item = columns[indices[2]]))
            {
                instance.Count1 = int.Parse(item );
            }
            if (indices[3] != -1 && !string.IsNullOrEmpty(item = columns[indices[3]]))
            {
                instance.Material2 = int.Parse(item );
            }
            if (indices[4] != -1 && !string.IsNullOrEmpty(item = columns[indices[4]]))
            {
                instance.Count2 = int.Parse(item );
            }
            if (indices[5] != -1 && !string.IsNullOrEmpty(item = columns[indices[5]]))
            {
                instance.Material3 = int.Parse(item );
            }
            if (indices[6] != -1 && !string.IsNullOrEmpty(item = columns[indices[6]]))
            {
                instance.Count3 = int.Parse(item );
            }
            if (indices[7] != -1 && !string.IsNullOrEmpty(item = columns[indices[7]]))
            {
                instance.Material4 = int.Parse(item );
            }
            if (indices[8] != -1 && !string.IsNullOrEmpty(item = columns[indices[8]]))
            {
                instance.Count4 = int.Parse(item );
            }
			// Rows whose ClassId cell is empty are added under ClassId's initial value.
			result.Add(instance.ClassId, instance);
			
		}
	}
}
