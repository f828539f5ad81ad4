using Config;
using Config.Parser;
using System.Collections.Generic;

namespace Common
{
    /// <summary>
    /// One row of the area spawner table of map MapId, laid out as MapAdventureSpawnerInfo plus
    /// SpawnOnUnlock.
    /// </summary>
    [Config(@"Config/map_area_spawner.csv", typeof(CsvParser<,>))]
    public class MapAreaSpawnerInfo : IConfig
    {
        [CsvColumn]
        public int MapId;
        [CsvColumn]
        public int Area;
        [CsvColumn]
        public float Percent;
        [CsvColumn]
        public List<int> Entitys;
        [CsvColumn]
        public List<int> Weights;
        [CsvColumn]
        public int LevelMin;
        [CsvColumn]
        public int LevelMax;
        [CsvColumn]
        public bool SpawnOnUnlock;
    }

    public class MapAreaSpawnerInfoParser : CsvParser<MapAreaSpawnerInfo, MapAreaSpawnerInfoDeserializer>
    {
    }
}
