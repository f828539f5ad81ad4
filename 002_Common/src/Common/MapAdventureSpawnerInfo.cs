using Config;
using Config.Parser;
using System.Collections.Generic;

namespace Common
{
    /// <summary>
    /// One row of the adventure spawner table of map MapId: area, percent, candidate entities with
    /// their weights, and a level range.
    /// </summary>
    [Config(@"Config/map_adventure_spawner.csv", typeof(CsvParser<,>))]
    public class MapAdventureSpawnerInfo : IConfig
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
    }

    public class MapAdventureSpawnerInfoParser : CsvParser<MapAdventureSpawnerInfo, MapAdventureSpawnerInfoDeserializer>
    {
    }
}
