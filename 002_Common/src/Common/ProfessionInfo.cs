/*
 * Declares one row of Config/profession.csv for KeyCsvParser, keyed by the Profession enum value
 * and carrying six integer id columns for level and Jingjie data.
 */
using Config;
using Config.Parser;

namespace Common
{
    /// <summary>
    /// 修改记录 Config/profession.csv 加属性类型需要重新生成xlsx
    /// 点击右键 Tools/BuildTable
    /// </summary>
    [Config("Config/profession.csv", typeof(KeyCsvParser<,>))]
    public class ProfessionInfo : IConfig
    {
        [CsvKey]
        public Profession Profession;

        [CsvColumn]
        public int LevelExpId;
        [CsvColumn]
        public int LevelPropId;
        [CsvColumn]
        public int LevelBattlePropId;
        [CsvColumn]
        public int JingjiePropId;
        [CsvColumn]
        public int JingjieBattlePropId;
        [CsvColumn]
        public int JingjieMapPropId;
    }
}
