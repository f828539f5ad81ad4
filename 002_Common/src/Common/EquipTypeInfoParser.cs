/*
 * Indexes equipment types by equip slot and checks whether a profession may put an item type into
 * a slot. PostParse rebuilds EquipPos2EquipTypeList, grouping item types under their EquipPos.
 * GetCanEquipEquipTypes copies one slot's list out, and CanEquip tests the type row, its
 * professions and its slot in that order.
 */
using System.Collections.Generic;
using MessagePack;
using System;
using Config.Parser;

#pragma warning disable CS0169 // Field is never used
#pragma warning disable CS8632 // '?' annotation outside a '#nullable' annotation context
#pragma warning disable CS9107 // Parameter is captured into the state of the enclosing type and its value is also passed to the base constructor

namespace Common
{
    public class EquipTypeInfoParser : KeyCsvParser<EquipTypeInfo, ItemType, EquipTypeInfoDeserializer>
    {
        public Dictionary<EquipPos, List<ItemType>> EquipPos2EquipTypeList = new();
        public override void PostParse()
        {
            base.PostParse();
            // Cleared first so that a repeated PostParse does not append the same types twice.
            EquipPos2EquipTypeList.Clear();
            foreach (KeyValuePair<ItemType, EquipTypeInfo> equipType in configs)
            {
                EquipTypeInfo info = equipType.Value;
                if(!EquipPos2EquipTypeList.TryGetValue(info.EquipPos, out var list))
                {
                    list = new List<ItemType>();
                    EquipPos2EquipTypeList.Add(info.EquipPos, list);
                }
                list.Add(info.ItemType);
            }
        }

        public List<ItemType> GetCanEquipEquipTypes(EquipPos pos)
        {
            List<ItemType> types = new();
            // A new list is returned, so callers can change it without touching the index; the
            // indexer throws KeyNotFoundException for a slot that no type uses.
            types.AddRange(EquipPos2EquipTypeList[pos]);
            return types;
        }

        /// <summary>
        /// 检查物品能否装备到该部位，职业是否匹配等等
        /// </summary>
        /// <returns>返回为0表示可以装备，返回非0表示不可以</returns>
        public int CanEquip(Profession profession, ItemType type, EquipPos pos)
        {
            // The first failing check decides the code: unknown type, then profession, then slot;
            // 0 comes back only when all three pass.
            EquipTypeInfo typeInfo = Get(type);
            if (typeInfo == null)
            {
                return 103;
            }
            if (!typeInfo.Professions.Contains(profession))
            {
                return 1134;
            }
            if (typeInfo.EquipPos != pos)
            {
                return 1114;
            }
            return 0;
        }
    }
}
