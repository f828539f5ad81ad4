/*
 * Equipment that hangs on a named bone found through the agent's AttachAgent. Wear and Attach
 * parent it to that bone with the stored offset, the Euler rotation and unit scale. Detach
 * unparents it, and Takeoff destroys it.
 */
using Common;
using UnityEngine;

public class EquipPartAttach : EquipPart
{
    public string myAttachBone;
    public Vector3 myOffset;
    public Vector3 myRotation;

    public override void Wear(MyEquipAgent equipAgent)
    {
        base.Wear(equipAgent);
        Transform bone = equipAgent.myAttachAgent.getBone(myAttachBone);

        // When the bone is missing, the error is logged, the agent stays stored and the part keeps
        // its current parent.
        if (bone == null)
        {
            LogUtils.Error($"Bone not exist while attach equip, bone:{myAttachBone} equip:{gameObject.name}");
            return;
        }

        transform.SetParent(bone);
        transform.localPosition = myOffset;
        transform.localRotation = UnityEngine.Quaternion.Euler(myRotation);
        transform.localScale = UnityEngine.Vector3.one;
    }

    public override void Takeoff()
    {
        Destroy(gameObject);
    }

    public override void Attach()
    {
        // Relies on the agent stored by Wear, so Wear must run before Attach.
        Transform bone = myEquipAgent.myAttachAgent.getBone(myAttachBone);
        if (bone == null)
        {
            return;
        }

        transform.SetParent(bone);
        transform.localPosition = myOffset;
        transform.localRotation = UnityEngine.Quaternion.Euler(myRotation);
        transform.localScale = UnityEngine.Vector3.one;
    }

    public override void Detach()
    {
        // Passing true keeps the part's world position and rotation after unparenting.
        transform.SetParent(null, true);
    }
}
