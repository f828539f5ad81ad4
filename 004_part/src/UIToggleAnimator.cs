/*
 * Drives the Animator on Target from the toggle state by setting the bool parameters named by
 * ToggleOn and ToggleOff.
 */
using UnityEngine;

/// <summary>
/// 调用Animator的方法来实现表现
/// </summary>
public class UIToggleAnimator : UIToggleStatusBase
{
    public GameObject Target;
    
    public string ToggleOn = "ToggleOn";
    public string ToggleOff = "ToggleOff";

    public override void SetValue(bool value)
    {
        // The opposite bool is cleared before the new one is set, so at most one of the two
        // parameters is true.
        if (value)
        {
            Target.GetComponent<Animator>().SetBool(ToggleOff,false);
            Target.GetComponent<Animator>().SetBool(ToggleOn,true);
        }
        else
        {
            Target.GetComponent<Animator>().SetBool(ToggleOn,false);
            Target.GetComponent<Animator>().SetBool(ToggleOff,true);
        }
    }
}
