/*
 * Declares one row of Config/stage_entry.csv for KeyCsvParser: keyed by StageId, with a faction,
 * an integer X and Y position and a facing Direction.
 */
using Config;
using Config.Parser;

namespace Common
{
    /// <summary>
    /// 副本入口配置
    /// 修改记录 Config/stage_entry.csv
    /// </summary>

    [Config("Config/stage_entry.csv", typeof(KeyCsvParser<,>))]
    public class StageEntryInfo : IConfig
    {
        [CsvKey]
        public int StageId;
        [CsvColumn]
        public int Faction;
        [CsvColumn]
        public int PosX;
        [CsvColumn]
        public int PosY;
        [CsvColumn]
        public Direction Rot;
    }
}
