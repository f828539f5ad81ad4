/*
 * Sets its own size to the text's measured size from UGUIText.GetSize, capping only the width at
 * myMaxWidth; the measured height is used as it is.
 */
using UnityEngine;
using UnityEngine.UI;

public class FreeSizeTextWrap : FreeSizeBase
{
    public Text myText;
    public float myMaxWidth;
    protected override void ResizeImpl()
    {
        Vector2 size = UGUIText.GetSize(myText, myText.text, 10);
        RectTransform rectTransform = transform as RectTransform;
        float x = size.x;
        if (size.x > myMaxWidth)
            x = myMaxWidth;
        rectTransform.sizeDelta = new Vector2(x, size.y);
    }
}
