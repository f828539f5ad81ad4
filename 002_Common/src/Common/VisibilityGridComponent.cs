/*
 * Grid visibility. Its Info holds a single MapVisibilityType, reached through
 * VisibilityComponent<T>.Info.
 */
using System;
using MessagePack;

namespace Common
{
    [Serializable]
    public class VisibilityGridComponentInfo : EcComponentInfo
    {
        public MapVisibilityType VisibilityType;
    }

    /// <summary>
    /// 按所在格子的可见性决定实体是否可见
    /// </summary>
    [MessagePackObject]
    public class VisibilityGridComponent : VisibilityComponent<VisibilityGridComponentInfo>
    {
        public override ushort GetOpCode()
        {
            return 48293;
        }
    }
}
