/*
 * Activates myActiveObj and deactivates myDeactiveObj when the toggle is on, and does the reverse
 * when it is off; either array may be null.
 */
using UnityEngine;

public class UIToggleObject : UIToggleStatusBase
{
    public GameObject[] myActiveObj;
    
    public GameObject[] myDeactiveObj;

    public override void SetValue(bool value)
    {
        if (myActiveObj != null)
        {
            foreach (GameObject obj in myActiveObj)
            {
                obj.SetActive(value);
            }
        }

        if (myDeactiveObj != null)
        {
            foreach (GameObject obj in myDeactiveObj)
            {
                obj.SetActive(!value);
            }
        }
    }
}
