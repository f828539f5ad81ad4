/*
 * Lo component whose info holds a grid position and a facing direction, read through
 * LoBaseComponent's typed Info.
 */
using System;
using GFrameCore;
using MessagePack;

namespace Common
{
    [Serializable]
    public class LoGridTransformComponentInfo : EcComponentInfo
    {
        public Pos2d Pos;
        public Direction Dir;
    }

    [MessagePackObject()]
    public class LoGridTransformComponent : LoBaseComponent<LoGridTransformComponentInfo>
    {
        public override ushort GetOpCode()
        {
            return 35044;
        }
    }
}
