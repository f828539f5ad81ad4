/*
 * Lo component whose info holds a full 3D position, rotation and scale, as opposed to the grid
 * position in LoGridTransformComponent.
 */
using System;
using GFrameCore;
using MessagePack;

namespace Common
{
    [Serializable]
    public class LoTransformComponentInfo : EcComponentInfo
    {        
        public UnityEngine.Vector3 Position;
        public UnityEngine.Quaternion Rotation;
        public UnityEngine.Vector3 Scale;
    }

    [MessagePackObject()]
    public class LoTransformComponent : LoBaseComponent<LoTransformComponentInfo>
    {
        public override ushort GetOpCode()
        {
            return 59120;
        }
    }
}
