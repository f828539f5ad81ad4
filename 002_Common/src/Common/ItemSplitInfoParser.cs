/*
 * Works out which materials an item returns when split. PostParse builds each row's Materials map
 * from its four column pairs. For ordinary items SplitItem copies that map. For types in
 * Const.EquipTypes it scales the map by refine count, then adds materials that repay the item's
 * level exp and its upgrade costs, using LevelExpParser, EquipLevelMatInfoParser and
 * EquipUpgradeMatInfoParser.
 */
using System.Collections.Generic;
using MessagePack;
using System;
using Config;
using Config.Parser;

#pragma warning disable CS0169 // Field is never used
#pragma warning disable CS8632 // '?' annotation outside a '#nullable' annotation context
#pragma warning disable CS9107 // Parameter is captured into the state of the enclosing type and its value is also passed to the base constructor

namespace Common
{
    public class ItemSplitInfoParser : KeyCsvParser<ItemSplitInfo, int, ItemSplitInfoDeserializer>
    {
        public override void PostParse()
        {
            foreach (var pair in configs)
            {
                ItemSplitInfo itemSplitInfo = pair.Value;
                // Pairs with a non-positive id or count are left out; a repeated material id makes
                // Add throw.
                if (itemSplitInfo.Material1 > 0 && itemSplitInfo.Count1 > 0)
                {
                    itemSplitInfo.Materials.Add(itemSplitInfo.Material1, itemSplitInfo.Count1);
                }
                if (itemSplitInfo.Material2 > 0 && itemSplitInfo.Count2 > 0)
                {
                    itemSplitInfo.Materials.Add(itemSplitInfo.Material2, itemSplitInfo.Count2);
                }
                if (itemSplitInfo.Material3 > 0 && itemSplitInfo.Count3 > 0)
                {
                    itemSplitInfo.Materials.Add(itemSplitInfo.Material3, itemSplitInfo.Count3);
                }
                if (itemSplitInfo.Material4 > 0 && itemSplitInfo.Count4 > 0)
                {
                    itemSplitInfo.Materials.Add(itemSplitInfo.Material4, itemSplitInfo.Count4);
                }
            }
        }

        public Dictionary<int, int> SplitItem(ItemData itemData)
        {
            ItemSplitInfo info = Get(itemData.Id);
            // An item with no split row gets null, not an empty map.
            if (info == null)
            {
                return null;
            }
            Dictionary<int, int> materials = new Dictionary<int, int>();
            // 装备的分解需要叠加等级经验+升级消耗的材料
            if (Const.EquipTypes.Contains(itemData.Info.ItemType))
            {
                ItemParamEquip equipParam = itemData.GetParam<ItemParamEquip>();
                int refineTimes = equipParam.GetRefineTimes();
                foreach (var kv in info.Materials)
                {
                    // Base counts are multiplied by refine times plus one; e.g. refine slots at
                    // levels 3 and 2 give 3 refine times, so a base count of 5 yields 20.
                    materials.Add(kv.Key, kv.Value * (refineTimes + 1));
                }
                // 计算应该死出的升级材料和等级经验数量
                int allExp = equipParam.Exp + ConfigManager.Instance.GetParser<LevelExpParser>().GetExp(LevelExpParser.PLAYER_EQUIP_LEVEL_UP_ID, equipParam.Level);
                var levelMatInfos = ConfigManager.Instance.GetParser<EquipLevelMatInfoParser>().GetAllList();
                // Sorting by Exp descending pays out the largest materials first; this reorders
                // the list EquipLevelMatInfoParser hands out, not a copy.
                levelMatInfos.Sort((EquipLevelMatInfo x, EquipLevelMatInfo y) =>
                {
                    return y.Exp - x.Exp;
                });
                foreach (var matInfo in levelMatInfos)
                {
                    // Greedy payout with the remainder carried on; e.g. 290 exp with materials
                    // worth 100 and 30 gives 2 of the first, leaving 90, then 3 of the second. Exp
                    // below the smallest material is dropped.
                    int amount = allExp / matInfo.Exp;
                    if (amount > 0)
                    {
                        if (materials.ContainsKey(matInfo.Id))
                        {
                            materials[matInfo.Id] += amount;
                        }
                        else
                        {
                            materials.Add(matInfo.Id, amount);
                        }
                        allExp -= amount * matInfo.Exp;
                    }
                }
                // Upgrade costs for levels 2 through the current upgrade level are merged in by
                // material id.
                var upgradeInfo = ConfigManager.Instance.GetParser<EquipUpgradeMatInfoParser>().GetUpgradeAllMaterials(itemData.Id, equipParam.UpgradeLevel);
                foreach (var kv in upgradeInfo)
                {
                    if (materials.ContainsKey(kv.Key))
                    {
                        materials[kv.Key] += kv.Value;
                    }
                    else
                    {
                        materials.Add(kv.Key, kv.Value);
                    }
                }
            }
            else
            {
                // Non-equipment items get an unscaled copy of the base materials.
                foreach (var kv in info.Materials)
                {
                    materials.Add(kv.Key, kv.Value);
                }
            }
            return materials;
        }
    }
}
