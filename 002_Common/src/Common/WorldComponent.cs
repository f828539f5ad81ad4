/*
 * World map component. Its Info holds an index into the map_world table, and a read-only property
 * exposes that index.
 */
using System;
using MessagePack;
using Newtonsoft.Json;

namespace Common
{
    [Serializable]
    public class WorldComponentInfo : EcComponentInfo
    {
        /// <summary>
        /// map_world表的Index
        /// </summary>
        public int WorldMapIndex;
    }

    /// <summary>
    /// 大世界地图
    /// </summary>
    [MessagePackObject]
    public class WorldComponent : EcComponent<WorldComponentInfo>
    {
        [IgnoreMember]
        [JsonIgnore]
        public int WorldMapIndex
        {
            get
            {
                // Read from Info on every get and excluded from serialization, so the value lives
                // only in the configuration.
                return Info.WorldMapIndex;
            }
        }

        public override ushort GetOpCode()
        {
            return 53580;
        }
    }
}
