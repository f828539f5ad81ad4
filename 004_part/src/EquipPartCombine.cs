/*
 * Equipment carrying a skinned mesh renderer: Wear parents it to the agent, Takeoff destroys it,
 * and Attach and Detach throw.
 */
using System;
using UnityEngine;

public class EquipPartCombine : EquipPart
{
    public SkinnedMeshRenderer myRenderer;

    public override void Wear(MyEquipAgent equipAgent)
    {
        base.Wear(equipAgent);
        // Passing false keeps the part's local position, rotation and scale relative to the agent.
        transform.SetParent(equipAgent.transform, false);
    }

    public override void Takeoff()
    {
        Destroy(gameObject);
    }

    public override void Attach()
    {
        throw new Exception("EquipPartCombine Detach not implemented");
    }

    public override void Detach()
    {
        throw new Exception("EquipPartCombine Detach not implemented");
    }
}
