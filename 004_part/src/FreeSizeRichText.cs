/*
 * Sizes a rich text object horizontally. When the printed width exceeds the generator's maximum
 * line width, the ContentSizeFitter stops fitting width and the width is pinned to that maximum;
 * otherwise the fitter uses the preferred width. Both fitter axes are then applied at once.
 */
using UnityEngine.UI;
using UnityEngine;

public class FreeSizeRichText : FreeSizeBase
{
    public RichTextGenerator myRichTextGenerator;
    public ContentSizeFitter myFilter;

    protected override void ResizeImpl()
    {
        float maxWidth = myRichTextGenerator.myMaxLineWidth;
        // A maximum of zero or less leaves the fitter's horizontal mode as it was.
        if (maxWidth > 0)
        {
            float printWidth = UGUIText.CalculatePrintedSize(myRichTextGenerator.myText).x;
            RectTransform rectTransform = transform as RectTransform;

            if (printWidth > maxWidth)
            {
                myFilter.horizontalFit = ContentSizeFitter.FitMode.Unconstrained;
                rectTransform.sizeDelta = new Vector2(maxWidth, rectTransform.sizeDelta.y);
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
