/*
 * Holds the rows of Config/map_world_entity.csv, each tying an entity to a world map index with a
 * progress value, and lets callers filter them by map. After the base parse, PostParse walks every
 * world map that has a container and caches two per-map totals. WorldMapInfoParser,
 * ContainerManager and the root entity prefabs must therefore already be loaded when PostParse
 * runs.
 */
using Config;
using Config.Parser;
using System.Collections.Generic;
namespace Common
{
    [Config("Config/map_world_entity.csv", typeof(CsvParser<>))]
    public class MapWorldEntityInfo : IConfig
    {
        [CsvColumn]
        public int Index;
        [CsvColumn]
        public int EntityId;
        [CsvColumn]
        public WorldEntityType EntityType;
        [CsvColumn]
        public int Progress;
        [CsvColumn]
        public int CompleteState;
    }

    public class MapWorldEntityInfoParser : CsvParser<MapWorldEntityInfo, MapWorldEntityInfoDeserializer>
    {
        private Dictionary<int, int> MaxPosUnlockProgressDict = new Dictionary<int, int>();
        private Dictionary<int, int> MaxProgressDict = new Dictionary<int, int>();
        /// <summary>
        /// Scans all rows linearly on every call and returns a new list, which is empty when the
        /// map has no entities.
        /// </summary>
        public List<MapWorldEntityInfo> GetByMap(int worldMapIndex)
        {
            var array = Get();
            List<MapWorldEntityInfo> list = new List<MapWorldEntityInfo>();
            foreach (var v in array)
            {
                if (v.Index == worldMapIndex)
                {
                    list.Add(v);
                }
            }
            return list;
        }

        /// <summary>
        /// Returns the first row matching both the map index and the entity id, or null.
        /// </summary>
        public MapWorldEntityInfo Get(int mapIndex, int entityId)
        {
            var array = Get();
            foreach (var v in array)
            {
                if (v.Index == mapIndex && v.EntityId == entityId)
                {
                    return v;
                }
            }
            return null;
        }

        public override void PostParse()
        {
            base.PostParse();
            MapWorldEntityInfoParser parser = ConfigManager.Instance.GetParser<MapWorldEntityInfoParser>();
            WorldMapInfoParser mapParser = ConfigManager.Instance.GetParser<WorldMapInfoParser>();
            foreach (WorldMapInfo worldMap in mapParser.GetAll())
            {
                ContainerInfo container = ContainerManager.Instance.GetInfo(worldMap.ClassId);
                if (container != null)
                {
                    // The base unlock progress is the number of position areas minus
                    // Const.WorldGridProgressRedundance, times Const.WorldGridProgress. The
                    // maximum then adds the Progress of every entity on that map.
                    int unlockProgress = (EntityManager.Instance.GetPrefab<AreaAgentComponent>(container.RootEntityClassId).Info.PosAreaDict.Count - Const.WorldGridProgressRedundance) * Const.WorldGridProgress;
                    // A world map index that repeats makes this Add throw.
                    MaxPosUnlockProgressDict.Add(worldMap.Index, unlockProgress);
                    foreach (var info in parser.GetByMap(worldMap.Index))
                    {
                        unlockProgress += info.Progress;
                    }
                    MaxProgressDict.Add(worldMap.Index, unlockProgress);
                }
            }
        }

        /// <summary>
        /// Maps skipped in PostParse for lacking a container read as 0 here and in GetMaxProgress.
        /// </summary>
        public int GetMaxPosUnlockProgress(int mapIndex)
        {
            int v;
            MaxPosUnlockProgressDict.TryGetValue(mapIndex, out v);
            return v;
        }

        public int GetMaxProgress(int mapIndex)
        {
            int v;
            MaxProgressDict.TryGetValue(mapIndex, out v);
            return v;
        }
    }
}
