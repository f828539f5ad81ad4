/*
 * Two contracts for objects that compute a Unity position or rotation.
 */
using UnityEngine;

namespace Common
{
    public interface IPosAction
    {
        Vector3 CalcPos();
    }

    public interface IRotAction
    {
        Quaternion CalcRot();
    }
}
