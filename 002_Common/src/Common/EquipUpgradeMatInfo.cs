/*
 * Row of the equipment upgrade material table, keyed by equipment Id plus upgrade level through
 * DoubleKeyCsvParser; Items maps material ids to the counts paid for that level, which
 * EquipUpgradeMatInfoParser sums across levels.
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
    [ConfigAttribute("Config/equip_upgrade_material.csv", typeof(DoubleKeyCsvParser<,,>), ParsePhase.Config)]
    public class EquipUpgradeMatInfo : IConfig
    {
        [CsvKeyAttribute]
        public int EquipId;
        [ExtraCsvKeyAttribute]
        public int UpgradeLevel;
        [CsvColumnAttribute]
        public Dictionary<int, int> Items;
    }
}
