/*
 * Marks an entity as a Lo entity. Its info holds a class id and the AutoDestroy flag, while
 * Spawned and SpawnId are the serialized runtime state. LoBaseComponent.LoEntity looks this
 * component up.
 */
using System;
using GFrameCore;
using MessagePack;
using Newtonsoft.Json;
using UnityEngine;

namespace Common
{
    [Serializable]
    public class LoEntityComponentInfo : EcComponentInfo
    {
        public int ClassId;
        [Tooltip("如果为true，则创建对应物件后逻辑物件就自动销毁")]
        public bool AutoDestroy;
    }
    
    [MessagePackObject()]
    public class LoEntityComponent : EcComponent<LoEntityComponentInfo>
    {
        [Key(0)]
        public bool Spawned;
        [Key(1)]
        public int SpawnId;

        public override ushort GetOpCode()
        {
            return 2361;
        }
    }
}
