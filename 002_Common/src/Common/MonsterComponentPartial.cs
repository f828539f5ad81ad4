/*
 * Declares the monster component. Its info carries a MonsterType, and the component adds only its
 * op code.
 */
using MessagePack;
using System;

namespace Common
{
    [Serializable]
    public class MonsterComponentInfo : EcComponentInfo
    {
        public MonsterType MonsterType;
    }

    [MessagePackObject]
    public partial class MonsterComponent : EcComponent<MonsterComponentInfo>
    {
        public override ushort GetOpCode()
        {
            return 8105;
        }
    }
}
