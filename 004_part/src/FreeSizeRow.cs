/*
 * Lays out active children in a single horizontal row, left to right, and resizes itself to fit
 * them. It measures first (total width with spacing, tallest child), applies the size through
 * UIUtils.SetSize, and then positions each child's centre relative to the row's centre.
 */
using UnityEngine;

public class FreeSizeRow : FreeSizeBase
{
	public SpriteAlignment myAlign;
	public VerAlignment myItemAlignment;
	public float mySpacing;
	public float myMinWidth;

	protected override void ResizeImpl() 
	{
		if (transform.childCount == 0)
			return;

		Vector2 selfSize = (transform as RectTransform).rect.size;

		//在放置前计算出最大的size
		float maxHeight = 0;
		float maxWidth = 0;
		foreach (Transform child in transform)
		{
			if (child.gameObject.activeSelf)
			{
				Vector2 size = (child as RectTransform).rect.size;
				if (size.y > maxHeight)
					maxHeight = size.y;
				
				maxWidth += size.x + mySpacing;
			}
		}
		// Drops the spacing added after the last item, so widths 30 and 50 with spacing 10 give
		// 30+10+50+10-10 = 90.
		maxWidth -= mySpacing;
		if (maxWidth < myMinWidth)
			maxWidth = myMinWidth;

		Vector2 newSize;
        // Free mode keeps the current height and each child's own y; the other modes set the
        // height to that of the tallest child.
        if (myItemAlignment == VerAlignment.Free)
        {
            newSize = new Vector2(maxWidth, selfSize.y);
        }
        else
        {
            newSize = new Vector2(maxWidth, maxHeight);
        }
        
		UIUtils.SetSize(transform as RectTransform, newSize, myAlign);

		//布置左边
		float currentLeft = -newSize.x/2;
		foreach (Transform child in transform)
		{
			if (child.gameObject.activeSelf)
			{
				Vector2 size = (child as RectTransform).rect.size;
				float posx = currentLeft + size.x/2;
				// Any alignment other than Buttom, Top or Free centres the child vertically at y
				// 0.
				float posy = 0;
				
				if (myItemAlignment == VerAlignment.Buttom)
				{
					posy = -newSize.y/2 + size.y/2;
				} 
				else if (myItemAlignment == VerAlignment.Top)
				{
					posy = newSize.y/2 - size.y / 2;
				}
				else if (myItemAlignment == VerAlignment.Free)
				{
                    posy = child.localPosition.y;
				}
				child.localPosition = new Vector3(posx, posy);
				currentLeft += size.x + mySpacing;
			}
		}
	}
}
