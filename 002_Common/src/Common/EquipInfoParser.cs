/*
 * Links every parsed equipment row to its item record and its equipment-type record, in both
 * directions. PostParse finds the item by ClassId in ItemInfoParser. It sets the item's PartInfo
 * to the equipment and the equipment's ItemInfo to the item. It then resolves TypeInfo through
 * EquipTypeInfoParser, so both of those parsers must already hold their records when this runs.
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
    public class EquipInfoParser : KeyCsvParser<EquipInfo, int, EquipInfoDeserializer>
    {
        public override void PostParse()
        {
            base.PostParse();
            ItemInfoParser itemInfoParser = ConfigManager.Instance.GetParser<ItemInfoParser>();
            EquipTypeInfoParser equipTypeInfoParser = ConfigManager.Instance.GetParser<EquipTypeInfoParser>();
            foreach (KeyValuePair<int, EquipInfo> equip in configs)
            {
                EquipInfo equipInfo = equip.Value;
                ItemInfo itemInfo = itemInfoParser.Get(equipInfo.ClassId);
                itemInfo.PartInfo = equipInfo;
                equipInfo.ItemInfo = itemInfo;
                // TypeInfo is keyed by the linked item's ItemType, not by a column of the
                // equipment row.
                equipInfo.TypeInfo = equipTypeInfoParser.Get(itemInfo.ItemType);
            }
        }
    }
}
