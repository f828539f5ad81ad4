/*
 * Defines the configurable info and the server-only component for AI battle; the component
 * requires a RoundComponent and holds no logic itself.
 */
using MessagePack;
using UnityEngine;

namespace Common
{
    [System.Serializable]
    public class AiBattleComponentInfo:EcComponentInfo
    {
        [Tooltip("是否试图和敌人保持安全距离")]
        public bool KeepDistance = true;
    }
    [ServerOnly]
    [Require(typeof(RoundComponent))]
    [MessagePackObject]
    public class AiBattleComponent:EcComponent<AiBattleComponentInfo>
    {
        public override ushort GetOpCode()
        {
            return 9013;
        }
    }
}
