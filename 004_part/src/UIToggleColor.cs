/*
 * Sets every graphic in myGraphics to the active or inactive color. Where a graphic has an
 * Outline, its effect color is set to the matching outline color.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIToggleColor : UIToggleStatusBase
{
    public Graphic[] myGraphics;

    public Color myActiveColor;
    public Color myActiveOutlineColor;

    public Color myDeactiveColor;
    public Color myDeactiveOutlineColor;

    public override void SetValue(bool value)
    {
        foreach (Graphic g in myGraphics)
        {
            g.color = value ? myActiveColor : myDeactiveColor;
            var outline=g.GetComponent<Outline>();

            // Graphics without an Outline only get their main color changed.
            if (outline!=null)
            {
                outline.effectColor = value ? myActiveOutlineColor : myDeactiveOutlineColor;
            }
        }
    }
}
