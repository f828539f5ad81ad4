/*
 * Root component of a map container; its config gives the MapType. It also holds unserialized
 * client-side state about the end of an exploration: the result message, a destroyed flag and the
 * previous record.
 */
using System;
using MessagePack;
using Newtonsoft.Json;

namespace Common
{
    [Serializable]
    public class MapComponentInfo : EcComponentInfo
    {
        public MapType MapType;
    }

    /// <summary>
    /// 地图容器的根组件，另记录客户端收到的探索结束结果
    /// </summary>
    [MessagePackObject]
    public class MapComponent : EcComponent<MapComponentInfo>
    {
        public delegate void WorldExploreEndDel(long mapId, WorldExploreEndMsg msg);
        public event WorldExploreEndDel OnWorldExploreEnd;

        /// <summary>
        /// 服务器已销毁地图，结果界面关闭后再移除
        /// </summary>
        [IgnoreMember]
        [JsonIgnore]
        public bool MapDestroyed;

        /// <summary>
        /// 本次探索前的最高分
        /// </summary>
        [IgnoreMember]
        [JsonIgnore]
        public int PreRecord;

        private WorldExploreEndMsg _WorldExploreEndMsg;
        [IgnoreMember]
        [JsonIgnore]
        public WorldExploreEndMsg WorldExploreEndMsg
        {
            get => _WorldExploreEndMsg;
            set
            {
                _WorldExploreEndMsg = value;
                // Setting null clears the stored message without raising the event; setting a
                // message raises OnWorldExploreEnd with the container id, even if it is the same
                // message again.
                if (value != null && OnWorldExploreEnd != null)
                {
                    OnWorldExploreEnd(Container.Id, value);
                }
            }
        }

        public override ushort GetOpCode()
        {
            return 24797;
        }
    }
}
