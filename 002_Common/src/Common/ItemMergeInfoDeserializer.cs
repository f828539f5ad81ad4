/*
 * Reads a CSV table of ItemMergeInfo rows keyed by ProductId, where each row lists up to five
 * material and count pairs as integers. Initialize maps the 11 header names to column positions
 * and warns about any that are missing. Process then converts one row at a time and adds it to the
 * inherited result. Initialize must run first, since Process indexes the array that Initialize
 * creates.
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
	/// The key type is int, and keys come from the ProductId cell of each row.
	/// </summary>
	public class ItemMergeInfoDeserializer : KeyCsvDeserializer<ItemMergeInfo, int>
	{
	    /// <summary>
	    /// Slot 0 is ProductId. Slots 1 to 10 then alternate MaterialN and CountN for N from 1 to
	    /// 5, so Material3 is slot 5 and Count3 is slot 6. The value -1 marks a header that was not
	    /// found.
	    /// </summary>
	    private int[] indices;
		
		/// <summary>
		/// Header matching is exact and case-sensitive through Array.IndexOf, which takes the first
		/// column with the name. For example, a header that stops at Count3 leaves slots 7 to 10 at
		/// -1, logs four warnings, and leaves those two pairs unset in every row.
		/// </summary>
		public override void Initialize(string[] columnNames)
		{
		    indices = new int[11];
            indices[0] = Array.IndexOf(columnNames, "ProductId");
            if (indices[0] == -1)
            {
                Log.Warn("类{0}的成员{1}在配置表中没有对应的列", typeof(ItemMergeInfo), "ProductId");
            }
            indices[1] = Array.IndexOf(columnNames, "Material1");
            if (indices[1] == -1)
            {
                Log.Warn("类{0}的成员{1}在配置表中没有对应的列", typeof(ItemMergeInfo), "Material1");
            }
            indices[2] = Array.IndexOf(columnNames, "Count1");
            if (indices[2] == -1)
            {
                Log.Warn("类{0}的成员{1}在配置表中没有对应的列", typeof(ItemMergeInfo), "Count1");
            }
            indices[3] = Array.IndexOf(columnNames, "Material2");
            if (indices[3] == -1)
            {
                Log.Warn("类{0}的成员{1}在配置表中没有对应的列", typeof(ItemMergeInfo), "Material2");
            }
            indices[4] = Array.IndexOf(columnNames, "Count2");
            if (indices[4] == -1)
            {
                Log.Warn("类{0}的成员{1}在配置表中没有对应的列", typeof(ItemMergeInfo), "Count2");
            }
            indices[5] = Array.IndexOf(columnNames, "Material3");
            if (indices[5] == -1)
            {
                Log.Warn("类{0}的成员{1}在配置表中没有对应的列", typeof(ItemMergeInfo), "Material3");
            }
            indices[6] = Array.IndexOf(columnNames, "Count3");
            if (indices[6] == -1)
            {
                Log.Warn("类{0}的成员{1}在配置表中没有对应的列", typeof(ItemMergeInfo), "Count3");
            }
            indices[7] = Array.IndexOf(columnNames, "Material4");
            if (indices[7] == -1)
            {
                Log.Warn("类{0}的成员{1}在配置表中没有对应的列", typeof(ItemMergeInfo), "Material4");
            }
            indices[8] = Array.IndexOf(columnNames, "Count4");
            if (indices[8] == -1)
            {
                Log.Warn("类{0}的成员{1}在配置表中没有对应的列", typeof(ItemMergeInfo), "Count4");
            }
            indices[9] = Array.IndexOf(columnNames, "Material5");
            if (indices[9] == -1)
            {
                Log.Warn("类{0}的成员{1}在配置表中没有对应的列", typeof(ItemMergeInfo), "Material5");
            }
            indices[10] = Array.IndexOf(columnNames, "Count5");
            if (indices[10] == -1)
            {
                Log.Warn("类{0}的成员{1}在配置表中没有对应的列", typeof(ItemMergeInfo), "Count5");
            }
		}
		
		/// <summary>
		/// Every mapped member is an int read with int.Parse. Non-integer text in a non-empty cell
		/// therefore throws, and the row is not added. Empty cells are skipped, leaving the
		/// member's initial value.
		/// </summary>
		public override void Process(string[] columns)
		{
		    ItemMergeInfo instance = new ItemMergeInfo();
		    string item;
            // Because && short-circuits, columns is indexed only when the recorded position is not
            // -1.
            if (indices[0] != -1 && !string.IsNullOrEmpty(item = columns[indices[0]]))
            {
                instance.ProductId = int.Parse(item );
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
            if (indices[9] != -1 && !string.IsNullOrEmpty(item = columns[indices[9]]))
            {
                instance.Material5 = int.Parse(item );
            }
            if (indices[10] != -1 && !string.IsNullOrEmpty(item = columns[indices[10]]))
            {
                instance.Count5 = int.Parse(item );
            }
			// An empty ProductId cell leaves the key at its initial value, so every such row is
			// added under that same key.
			result.Add(instance.ProductId, instance);
			
		}
	}
}
