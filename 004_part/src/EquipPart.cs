/*
 * Base for equipment pieces: Wear stores the agent that subclasses use later, and the other hooks
 * do nothing here.
 */
using Common;
using UnityEngine;

public class EquipPart : MonoBehaviour
{
    public PlayerViewPart ViewPart;
    protected MyEquipAgent myEquipAgent;
    public virtual void Wear(MyEquipAgent equipAgent)
    {
        myEquipAgent = equipAgent;
    }

    public virtual void Takeoff()
    {
    }

    public virtual void Attach()
    {
    }

    public virtual void Detach()
    {
    }
}
