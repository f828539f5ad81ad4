/*
 * Row of the equipment upgrade table: an UpgradeLevel key and the LevelLimit, the highest
 * equipment level reachable at that upgrade level, since ItemParamEquip stops levelling once Level
 * reaches it.
 */
using MessagePack;
using Config;
using Config.Parser;

#pragma warning disable CS0169 // Field is never used
#pragma warning disable CS8632 // '?' annotation outside a '#nullable' annotation context
#pragma warning disable CS9107 // Parameter is captured into the state of the enclosing type and its value is also passed to the base constructor

namespace Common
{
    [ConfigAttribute("Config/equip_upgrade.csv", typeof(KeyCsvParser<,>), ParsePhase.Config)]
    public class EquipUpgradeInfo : IConfig
    {
        [CsvKeyAttribute]
        public int UpgradeLevel;
        [CsvColumnAttribute]
        public int LevelLimit;
    }
}
