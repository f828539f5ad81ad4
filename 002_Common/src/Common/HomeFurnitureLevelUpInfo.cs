/*
 * Row of the furniture level-up table, keyed by ClassId plus Level through DoubleKeyCsvParser, so
 * one class can hold a row per level; LevelUpCost is an int-to-int map read from a single column.
 */
using System.Collections.Generic;
using MessagePack;
using Config;
using Config.Parser;

#pragma warning disable CS0169 // Field is never used
#pragma warning disable CS8632 // '?' annotation outside a '#nullable' annotation context
#pragma warning disable CS9107 // Parameter is captured into the state of the enclosing type and its value is also passed to the base constructor

namespace Common
{
    [ConfigAttribute("Config/furniture_level_up.csv", typeof(DoubleKeyCsvParser<,,>), ParsePhase.Config)]
    public class HomeFurnitureLevelUpInfo : IConfig
    {
        [CsvKeyAttribute]
        public int ClassId;
        [ExtraCsvKeyAttribute]
        public int Level;
        [CsvColumnAttribute]
        public Dictionary<int, int> LevelUpCost;
    }
}
