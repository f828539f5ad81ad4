/*
 * Sizes a Text horizontally between myMinWidth and myMaxWidth. When the printed width is outside a
 * bound, the ContentSizeFitter stops fitting width and the width is pinned to that bound;
 * otherwise the fitter uses the preferred width. A bound of zero or less is off, and the fitter
 * applies both axes at the end.
 */
using UnityEngine;
using UnityEngine.UI;

public class FreeSizeText : FreeSizeBase
{
	public Text myText;
	public ContentSizeFitter myFilter;
	public float myMinWidth;
	public float myMaxWidth;
    protected override void ResizeImpl()
    {
		if (myMaxWidth > 0 || myMinWidth > 0)
		{
			float printWidth = UGUIText.CalculatePrintedSize(myText).x;
			
			RectTransform rectTransform = transform as RectTransform;
			
			// The maximum is checked first, so when the minimum exceeds the maximum a long text
			// still gets myMaxWidth.
			if (myMaxWidth > 0 && printWidth > myMaxWidth)
			{
				myFilter.horizontalFit = ContentSizeFitter.FitMode.Unconstrained;
				rectTransform.sizeDelta = new Vector2(myMaxWidth, rectTransform.sizeDelta.y);
			}
			else if (myMinWidth > 0 && printWidth < myMinWidth)
			{
				myFilter.horizontalFit = ContentSizeFitter.FitMode.Unconstrained;
				rectTransform.sizeDelta = new Vector2(myMinWidth, rectTransform.sizeDelta.y);
			}
			else
			{
				myFilter.horizontalFit = ContentSizeFitter.FitMode.PreferredSize;
			}
		}
        myFilter.SetLayoutHorizontal();
        myFilter.SetLayoutVertical();
    }
}
