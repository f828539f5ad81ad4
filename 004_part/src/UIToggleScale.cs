/*
 * Sets myTarget's local scale to the same value on all three axes, myActiveScale when on and
 * myDeactiveScale when off; 1.2 gives (1.2, 1.2, 1.2).
 */
using UnityEngine;

public class UIToggleScale : UIToggleStatusBase
{
    public float myActiveScale;
    public float myDeactiveScale;

    public GameObject myTarget;

    public override void SetValue(bool value)
    {
        if (value)
        {
            myTarget.transform.localScale = new Vector3(myActiveScale, myActiveScale, myActiveScale);
        }
        else
        {
            myTarget.transform.localScale = new Vector3(myDeactiveScale, myDeactiveScale, myDeactiveScale);
        }
    }
}
