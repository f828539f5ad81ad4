/*
 * Resizes the grid's own RectTransform along one axis so it fits its active children. With a
 * vertical start axis the height stays fixed and the width is computed from the number of columns;
 * otherwise the width stays fixed and the height is computed from the number of rows. ResizeImpl
 * overrides the base class hook and applies the new size through UIUtils.SetSize anchored by
 * myAlign. myMinSize sets a lower bound only on the axis being computed.
 */
using UnityEngine;
using UnityEngine.UI;

public class FreeSizeGrid : FreeSizeBase
{
	public GridLayoutGroup myGrid;
	public SpriteAlignment myAlign;
	public Vector2 myMinSize;
	
	
	/// <summary>
	/// Counts children whose own active flag is set, since inactive children take no cell in the
	/// grid.
	/// </summary>
	int GetActiveChildCount(Transform trans)
	{
		int childCount = trans.childCount;
		for (int i = 0; i < trans.childCount; ++i)
		{
			if (!trans.GetChild(i).gameObject.activeSelf)
				childCount--;
		}
		return childCount;
	}
	
	protected override void ResizeImpl()
	{
		if (myGrid == null)
			return;
		
		RectTransform rectTransform = myGrid.transform as RectTransform;
		int itemCount = GetActiveChildCount(rectTransform);
		
		if (myGrid.startAxis == GridLayoutGroup.Axis.Vertical)
		{
			Vector2 size;
			if (itemCount == 0)
			{
				// With no active children only the horizontal padding remains as width.
				float width = myGrid.padding.left + myGrid.padding.right;
				size = new Vector2(width, rectTransform.rect.height);
			}
			else
			{
				// Cells that fit along the fixed height. Example: height 100, padding 0, cell 30,
				// spacing 5 gives (100+5)/35 = 3. At least one cell is counted, as the grid always
				// places one per line.
				int count = Mathf.Max(1, (int)((rectTransform.rect.height - myGrid.padding.top - myGrid.padding.bottom + myGrid.spacing.y) / (myGrid.cellSize.y + myGrid.spacing.y)));
				// Turns cells per column into columns: 7 items with 3 per column gives ceil(7/3) =
				// 3 columns.
				count = Mathf.CeilToInt((float) itemCount/count);
				
				// Columns times cell plus spacing, less the trailing spacing, plus padding: 3
				// columns of width 40, spacing 5 and padding 10+10 give 3*45-5+20 = 150.
				float width = count * (myGrid.cellSize.x + myGrid.spacing.x) - myGrid.spacing.x + myGrid.padding.left + myGrid.padding.right;
				size = new Vector2(width, rectTransform.rect.height);
			}

			// A zero or negative myMinSize.x turns the lower bound off.
			if (myMinSize.x > 0)
				size = new Vector2(Mathf.Max(size.x, myMinSize.x), size.y);
			
			UIUtils.SetSize(rectTransform, size, myAlign);
		}
		else
		{
			Vector2 size;
			if (itemCount == 0)
			{
				float height = myGrid.padding.top + myGrid.padding.bottom;
				size = new Vector2(rectTransform.rect.width, height);
			}
			else
			{
				// Same computation as the vertical branch with the axes swapped: items per row
				// that fit the fixed width, at least one.
				int count = Mathf.Max(1, (int)((rectTransform.rect.width - myGrid.padding.left - myGrid.padding.right + myGrid.spacing.x) / (myGrid.cellSize.x + myGrid.spacing.x)));
				count = Mathf.CeilToInt((float) itemCount/count);
				
				float height = count * (myGrid.cellSize.y + myGrid.spacing.y) - myGrid.spacing.y + myGrid.padding.top + myGrid.padding.bottom;
				size = new Vector2(rectTransform.rect.width, height);
			}
			
			if (myMinSize.y > 0)
				size = new Vector2(size.x, Mathf.Max(size.y, myMinSize.y));
			
			UIUtils.SetSize(rectTransform, size, myAlign);
		}
	}
}
