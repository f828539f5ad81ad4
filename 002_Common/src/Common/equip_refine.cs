/*
 * Holds two config rows. EquipTypeInfo, keyed by ItemType, gives the slot and allowed professions
 * that EquipTypeInfoParser indexes and checks. EquipRefineInfo, keyed by refine Level, carries a
 * Money value from the refine CSV.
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
    [ConfigAttribute("Config/equip_type.csv", typeof(KeyCsvParser<,>), ParsePhase.Config)]
    public class EquipTypeInfo : IConfig
    {
        [CsvKeyAttribute]
        public ItemType ItemType;
        [CsvColumnAttribute]
        public EquipPos EquipPos;
        /// <summary>
        /// Checked with Contains in EquipTypeInfoParser.CanEquip, so a profession missing here
        /// fails that check.
        /// </summary>
        [CsvColumnAttribute]
        public List<Profession> Professions;
    }


    [ConfigAttribute("Config/equip_refine.csv", typeof(KeyCsvParser<,>), ParsePhase.Config)]
    public class EquipRefineInfo : IConfig
    {
        [CsvKeyAttribute]
        public int Level;
        [CsvColumnAttribute]
        public int Money;
    }
}
