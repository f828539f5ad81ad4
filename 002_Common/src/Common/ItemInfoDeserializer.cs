/*
 * Turns the rows of a CSV item table into ItemInfo objects keyed by ClassId. Initialize runs once
 * with the header row. For each of the 27 mapped members it records the column position where that
 * member's header name appears, and it logs a warning for any header that is absent. Process then
 * runs once per data row: it reads each recorded position, converts the text to the member's type
 * and adds the finished object to the inherited result under its ClassId. Initialize must be
 * called before the first Process, because Process reads the indices array that Initialize
 * creates.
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
	/// The base class is keyed on int, and the key for each row comes from its ClassId cell.
	/// </summary>
	public class ItemInfoDeserializer : KeyCsvDeserializer<ItemInfo, int>
	{
	    /// <summary>
	    /// Holds one slot per mapped member in a fixed order, from slot 0 for ClassId to slot 26
	    /// for Score. Each slot holds the zero-based column position, or -1 when the header has no
	    /// column of that name. The field stays null until Initialize runs.
	    /// </summary>
	    private int[] indices;
		
		/// <summary>
		/// Array.IndexOf compares whole strings exactly and returns the first match, so header
		/// names are case-sensitive and a duplicated header binds only its leftmost column. For
		/// example, the header ["Name","ClassId"] gives indices[0]=1 and indices[1]=0. The other 25
		/// slots become -1, and each logs its own warning. A missing column only warns and does not
		/// stop loading.
		/// </summary>
		public override void Initialize(string[] columnNames)
		{
		    // The size 27 equals the number of members mapped below. A new member needs a larger
		    // array and the next free slot, used the same way in both Initialize and Process.
		    indices = new int[27];
            indices[0] = Array.IndexOf(columnNames, "ClassId");
            if (indices[0] == -1)
            {
                // The warning names the type and the member whose header was not found. Loading
                // continues, and Process leaves that member unset in every row.
                Log.Warn("类{0}的成员{1}在配置表中没有对应的列", typeof(ItemInfo), "ClassId");
            }
            indices[1] = Array.IndexOf(columnNames, "Name");
            if (indices[1] == -1)
            {
                Log.Warn("类{0}的成员{1}在配置表中没有对应的列", typeof(ItemInfo), "Name");
            }
            indices[2] = Array.IndexOf(columnNames, "Icon");
            if (indices[2] == -1)
            {
                Log.Warn("类{0}的成员{1}在配置表中没有对应的列", typeof(ItemInfo), "Icon");
            }
            indices[3] = Array.IndexOf(columnNames, "IconEffect");
            if (indices[3] == -1)
            {
                Log.Warn("类{0}的成员{1}在配置表中没有对应的列", typeof(ItemInfo), "IconEffect");
            }
            indices[4] = Array.IndexOf(columnNames, "ItemType");
            if (indices[4] == -1)
            {
                Log.Warn("类{0}的成员{1}在配置表中没有对应的列", typeof(ItemInfo), "ItemType");
            }
            indices[5] = Array.IndexOf(columnNames, "Rank");
            if (indices[5] == -1)
            {
                Log.Warn("类{0}的成员{1}在配置表中没有对应的列", typeof(ItemInfo), "Rank");
            }
            indices[6] = Array.IndexOf(columnNames, "ElementType");
            if (indices[6] == -1)
            {
                Log.Warn("类{0}的成员{1}在配置表中没有对应的列", typeof(ItemInfo), "ElementType");
            }
            indices[7] = Array.IndexOf(columnNames, "Price");
            if (indices[7] == -1)
            {
                Log.Warn("类{0}的成员{1}在配置表中没有对应的列", typeof(ItemInfo), "Price");
            }
            indices[8] = Array.IndexOf(columnNames, "CanRepeat");
            if (indices[8] == -1)
            {
                Log.Warn("类{0}的成员{1}在配置表中没有对应的列", typeof(ItemInfo), "CanRepeat");
            }
            indices[9] = Array.IndexOf(columnNames, "AgioItemId");
            if (indices[9] == -1)
            {
                Log.Warn("类{0}的成员{1}在配置表中没有对应的列", typeof(ItemInfo), "AgioItemId");
            }
            indices[10] = Array.IndexOf(columnNames, "AgioAmount");
            if (indices[10] == -1)
            {
                Log.Warn("类{0}的成员{1}在配置表中没有对应的列", typeof(ItemInfo), "AgioAmount");
            }
            indices[11] = Array.IndexOf(columnNames, "CanSell");
            if (indices[11] == -1)
            {
                Log.Warn("类{0}的成员{1}在配置表中没有对应的列", typeof(ItemInfo), "CanSell");
            }
            indices[12] = Array.IndexOf(columnNames, "SellPrice");
            if (indices[12] == -1)
            {
                Log.Warn("类{0}的成员{1}在配置表中没有对应的列", typeof(ItemInfo), "SellPrice");
            }
            indices[13] = Array.IndexOf(columnNames, "SellItemId");
            if (indices[13] == -1)
            {
                Log.Warn("类{0}的成员{1}在配置表中没有对应的列", typeof(ItemInfo), "SellItemId");
            }
            indices[14] = Array.IndexOf(columnNames, "CanDrop");
            if (indices[14] == -1)
            {
                Log.Warn("类{0}的成员{1}在配置表中没有对应的列", typeof(ItemInfo), "CanDrop");
            }
            indices[15] = Array.IndexOf(columnNames, "DropLevel");
            if (indices[15] == -1)
            {
                Log.Warn("类{0}的成员{1}在配置表中没有对应的列", typeof(ItemInfo), "DropLevel");
            }
            indices[16] = Array.IndexOf(columnNames, "DropWeight");
            if (indices[16] == -1)
            {
                Log.Warn("类{0}的成员{1}在配置表中没有对应的列", typeof(ItemInfo), "DropWeight");
            }
            indices[17] = Array.IndexOf(columnNames, "DropWeightGroup");
            if (indices[17] == -1)
            {
                Log.Warn("类{0}的成员{1}在配置表中没有对应的列", typeof(ItemInfo), "DropWeightGroup");
            }
            indices[18] = Array.IndexOf(columnNames, "ShowInBag");
            if (indices[18] == -1)
            {
                Log.Warn("类{0}的成员{1}在配置表中没有对应的列", typeof(ItemInfo), "ShowInBag");
            }
            indices[19] = Array.IndexOf(columnNames, "CanOverlap");
            if (indices[19] == -1)
            {
                Log.Warn("类{0}的成员{1}在配置表中没有对应的列", typeof(ItemInfo), "CanOverlap");
            }
            indices[20] = Array.IndexOf(columnNames, "ExpireTime");
            if (indices[20] == -1)
            {
                Log.Warn("类{0}的成员{1}在配置表中没有对应的列", typeof(ItemInfo), "ExpireTime");
            }
            indices[21] = Array.IndexOf(columnNames, "ExpireDayTime");
            if (indices[21] == -1)
            {
                Log.Warn("类{0}的成员{1}在配置表中没有对应的列", typeof(ItemInfo), "ExpireDayTime");
            }
            indices[22] = Array.IndexOf(columnNames, "AutoIncrease");
            if (indices[22] == -1)
            {
                Log.Warn("类{0}的成员{1}在配置表中没有对应的列", typeof(ItemInfo), "AutoIncrease");
            }
            indices[23] = Array.IndexOf(columnNames, "AutoIncreaseSpd");
            if (indices[23] == -1)
            {
                Log.Warn("类{0}的成员{1}在配置表中没有对应的列", typeof(ItemInfo), "AutoIncreaseSpd");
            }
            indices[24] = Array.IndexOf(columnNames, "AutoIncreaseMaxCount");
            if (indices[24] == -1)
            {
                Log.Warn("类{0}的成员{1}在配置表中没有对应的列", typeof(ItemInfo), "AutoIncreaseMaxCount");
            }
            indices[25] = Array.IndexOf(columnNames, "Quality");
            if (indices[25] == -1)
            {
                Log.Warn("类{0}的成员{1}在配置表中没有对应的列", typeof(ItemInfo), "Quality");
            }
            indices[26] = Array.IndexOf(columnNames, "Score");
            if (indices[26] == -1)
            {
                Log.Warn("类{0}的成员{1}在配置表中没有对应的列", typeof(ItemInfo), "Score");
            }
		}
		
		/// <summary>
		/// Called once per data row, after Initialize. A cell is skipped when its column is missing
		/// or its text is null or empty, so the member keeps the value a new ItemInfo holds. Any
		/// other cell must parse cleanly: a malformed number, enum name or boolean throws out of
		/// this method, and the row is never added. The columns array must be long enough to reach
		/// every recorded position, or indexing throws.
		/// </summary>
		public override void Process(string[] columns)
		{
		    ItemInfo instance = new ItemInfo();
		    string item;
            // Because && short-circuits, the assignment inside the condition runs only when the
            // position is not -1, so columns is never indexed with -1. int.Parse uses the current
            // culture and rejects text such as "12.0" or values outside the Int32 range.
            if (indices[0] != -1 && !string.IsNullOrEmpty(item = columns[indices[0]]))
            {
                // ClassId also serves as the key passed to result.Add at the end of this method.
                instance.ClassId = int.Parse(item );
            }
            if (indices[1] != -1 && !string.IsNullOrEmpty(item = columns[indices[1]]))
            {
                // Strings are stored exactly as read, with no trimming.
                instance.Name = item;
            }
            if (indices[2] != -1 && !string.IsNullOrEmpty(item = columns[indices[2]]))
            {
                instance.Icon = item;
            }
            if (indices[3] != -1 && !string.IsNullOrEmpty(item = columns[indices[3]]))
            {
                instance.IconEffect = item;
            }
            if (indices[4] != -1 && !string.IsNullOrEmpty(item = columns[indices[4]]))
            {
                // Enum.Parse accepts a case-sensitive member name or a numeric string. A numeric
                // string that matches no named member is still accepted and cast.
                instance.ItemType = (ItemType)   Enum.Parse(typeof(ItemType), item);
            }
            if (indices[5] != -1 && !string.IsNullOrEmpty(item = columns[indices[5]]))
            {
                instance.Rank = int.Parse(item );
            }
            if (indices[6] != -1 && !string.IsNullOrEmpty(item = columns[indices[6]]))
            {
                instance.ElementType = (ElementType)   Enum.Parse(typeof(ElementType), item);
            }
            if (indices[7] != -1 && !string.IsNullOrEmpty(item = columns[indices[7]]))
            {
                // The cell holds JSON whose quotes are doubled, as CSV escaping writes them.
                // Replacing each pair with a single quote restores plain JSON before JsonHelper
                // reads it into an int-to-int map. For example, {""1"":100} becomes {"1":100},
                // which maps key 1 to 100.
                instance.Price = Config.Helper.JsonHelper.FromJson<Dictionary<int, int>>(item.Replace("\"\"", "\""));
            }
            if (indices[8] != -1 && !string.IsNullOrEmpty(item = columns[indices[8]]))
            {
                // bool.Parse accepts True or False in any letter case, with surrounding whitespace
                // allowed. Values such as 1, 0, yes or no throw.
                instance.CanRepeat = bool.Parse(item);
            }
            if (indices[9] != -1 && !string.IsNullOrEmpty(item = columns[indices[9]]))
            {
                instance.AgioItemId = int.Parse(item );
            }
            if (indices[10] != -1 && !string.IsNullOrEmpty(item = columns[indices[10]]))
            {
                instance.AgioAmount = int.Parse(item );
            }
            if (indices[11] != -1 && !string.IsNullOrEmpty(item = columns[indices[11]]))
            {
                instance.CanSell = bool.Parse(item);
            }
            if (indices[12] != -1 && !string.IsNullOrEmpty(item = columns[indices[12]]))
            {
                instance.SellPrice = int.Parse(item );
            }
            if (indices[13] != -1 && !string.IsNullOrEmpty(item = columns[indices[13]]))
            {
                instance.SellItemId = int.Parse(item );
            }
            if (indices[14] != -1 && !string.IsNullOrEmpty(item = columns[indices[14]]))
            {
                instance.CanDrop = bool.Parse(item);
            }
            if (indices[15] != -1 && !string.IsNullOrEmpty(item = columns[indices[15]]))
            {
                instance.DropLevel = int.Parse(item );
            }
            if (indices[16] != -1 && !string.IsNullOrEmpty(item = columns[indices[16]]))
            {
                instance.DropWeight = int.Parse(item );
            }
            if (indices[17] != -1 && !string.IsNullOrEmpty(item = columns[indices[17]]))
            {
                instance.DropWeightGroup = int.Parse(item );
            }
            if (indices[18] != -1 && !string.IsNullOrEmpty(item = columns[indices[18]]))
            {
                instance.ShowInBag = bool.Parse(item);
            }
            if (indices[19] != -1 && !string.IsNullOrEmpty(item = columns[indices[19]]))
            {
                instance.CanOverlap = bool.Parse(item);
            }
            if (indices[20] != -1 && !string.IsNullOrEmpty(item = columns[indices[20]]))
            {
                // float.Parse uses the invariant culture's decimal separator.
                instance.ExpireTime = float.Parse(item, System.Globalization.CultureInfo.InvariantCulture);
            }
            if (indices[21] != -1 && !string.IsNullOrEmpty(item = columns[indices[21]]))
            {
                // Unlike the float members, DateTime.Parse is given no format provider here, so
                // the text is read with the current culture's date conventions.
                instance.ExpireDayTime = DateTime.Parse(item);
            }
            if (indices[22] != -1 && !string.IsNullOrEmpty(item = columns[indices[22]]))
            {
                instance.AutoIncrease = bool.Parse(item);
            }
            if (indices[23] != -1 && !string.IsNullOrEmpty(item = columns[indices[23]]))
            {
                // The same invariant-culture rule as ExpireTime applies: "0.5" parses to 0.5
                // whatever the machine's locale.
                instance.AutoIncreaseSpd = float.Parse(item, System.Globalization.CultureInfo.InvariantCulture);
            }
            if (indices[24] != -1 && !string.IsNullOrEmpty(item = columns[indices[24]]))
            {
                instance.AutoIncreaseMaxCount = int.Parse(item );
            }
            if (indices[25] != -1 && !string.IsNullOrEmpty(item = columns[indices[25]]))
            {
                // A Quality value that names no member and is not numeric throws here, so the row
                // is dropped even though earlier members were already set.
                instance.Quality = (Quality)   Enum.Parse(typeof(Quality), item);
            }
            if (indices[26] != -1 && !string.IsNullOrEmpty(item = columns[indices[26]]))
            {
                instance.Score = int.Parse(item );
            }
			// The row is added only after every cell has parsed. The key is whatever ClassId holds
			// at this point, so a row with an empty ClassId cell is added under the initial value
			// a new ItemInfo gives ClassId.
			result.Add(instance.ClassId, instance);
			
		}
	}
}
