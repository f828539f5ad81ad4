/*
 * Row of the equipment level-up material table, keyed by item Id, giving the Exp that one unit
 * grants; EquipLevelMatInfoParser multiplies it by material counts and ItemSplitInfoParser divides
 * stored exp by it.
 */
using MessagePack;
using Config;
using Config.Parser;

#pragma warning disable CS0169 // Field is never used
#pragma warning disable CS8632 // '?' annotation outside a '#nullable' annotation context
#pragma warning disable CS9107 // Parameter is captured into the state of the enclosing type and its value is also passed to the base constructor

namespace Common
{
    [ConfigAttribute("Config/equip_level_up_material.csv", typeof(KeyCsvParser<,>), ParsePhase.Config)]
    public class EquipLevelMatInfo : IConfig
    {
        [CsvKeyAttribute]
        public int Id;
        [CsvColumnAttribute]
        public int Exp;
    }
}
