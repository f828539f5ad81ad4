/*
 * Declares one row of Config/map.csv for KeyCsvParser: ClassId is the key column, and name, icon,
 * description and MapType are plain columns.
 */
using Config;
using Config.Parser;
using MessagePack;

namespace Common
{
    /// <summary>
    /// 修改记录 Config/map.csv 加属性类型需要重新生成xlsx
    /// 点击右键 Tools/BuildTable
    /// </summary>
    [Config("Config/map.csv", typeof(KeyCsvParser<,>))]
    public class MapInfo : IConfig
    {
        [CsvKey]
        public int ClassId;
        [CsvColumn]
        public string Name;
        [CsvColumn]
        public string Icon;
        [CsvColumn]
        public string Desc;
        [CsvColumn]
        public MapType MapType;
    }
}
