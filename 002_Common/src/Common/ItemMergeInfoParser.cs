/*
 * Builds merge recipes, then works out material needs and how many products a player can merge.
 * PostParse folds each row's five material columns into its Materials map. Validate checks the
 * product item against ItemInfoParser. GetMaterials scales a recipe by an amount, and
 * CalcCanMergeAmout takes the smallest ratio of held to needed counts.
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
    public class ItemMergeInfoParser : KeyCsvParser<ItemMergeInfo, int, ItemMergeInfoDeserializer>
    {
        public override void PostParse()
        {
            foreach (var pair in configs)
            {
                ItemMergeInfo itemMergeInfo = pair.Value;
                // Pairs with a zero or negative id or count are skipped, e.g. Material3 0 leaves
                // that slot out; Dictionary.Add throws if two slots name the same material.
                if (itemMergeInfo.Material1 > 0 && itemMergeInfo.Count1 > 0)
                {
                    itemMergeInfo.Materials.Add(itemMergeInfo.Material1, itemMergeInfo.Count1);
                }
                if (itemMergeInfo.Material2 > 0 && itemMergeInfo.Count2 > 0)
                {
                    itemMergeInfo.Materials.Add(itemMergeInfo.Material2, itemMergeInfo.Count2);
                }
                if (itemMergeInfo.Material3 > 0 && itemMergeInfo.Count3 > 0)
                {
                    itemMergeInfo.Materials.Add(itemMergeInfo.Material3, itemMergeInfo.Count3);
                }
                if (itemMergeInfo.Material4 > 0 && itemMergeInfo.Count4 > 0)
                {
                    itemMergeInfo.Materials.Add(itemMergeInfo.Material4, itemMergeInfo.Count4);
                }
                if (itemMergeInfo.Material5 > 0 && itemMergeInfo.Count5 > 0)
                {
                    itemMergeInfo.Materials.Add(itemMergeInfo.Material5, itemMergeInfo.Count5);
                }
            }
        }

        public override void Validate()
        {
            base.Validate();
            foreach (var pair in configs)
            {
                ItemMergeInfo itemMergeInfo = pair.Value;
                // Logs an error, without stopping the load, for each recipe whose product item has
                // CanOverlap false.
                if (!ConfigManager.Instance.GetParser<ItemInfoParser>().Get(itemMergeInfo.ProductId).CanOverlap)
                {
                    LogUtils.Error($"合成的材料需要可叠加。productId:{itemMergeInfo.ProductId} materialId:{JsonUtils.ToJson(itemMergeInfo.Materials)} ");
                }
            }
        }

        public Dictionary<int, int> GetMaterials(int productId, int amount = 1)
        {
            // Stays null for a product with no recipe, which CalcCanMergeAmout turns into 0; e.g.
            // counts 2 and 3 with amount 4 give 8 and 12.
            Dictionary<int, int> materials = null;
            ItemMergeInfo info = Get(productId);
            if (info != null)
            {
                materials = new Dictionary<int, int>();
                foreach (KeyValuePair<int, int> kv in info.Materials)
                {
                    materials.Add(kv.Key, kv.Value * amount);
                }
            }
            return materials;
        }

        public int CalcCanMergeAmout(Player player, int itemId)
        {
            Dictionary<int, int> materials = GetMaterials(itemId, 1);
            if (materials == null)
            {
                return 0;
            }
            // 999 caps the result, and integer division rounds down. E.g. holding 7 of a material
            // needed 2 at a time and 10 of one needed 5 gives min(999, 3, 2) = 2. A recipe with an
            // empty map returns 999.
            int amount = 999;
            foreach (var kv in materials)
            {
                amount = Math.Min(amount, player.GetItemAmount(kv.Key) / kv.Value);
            }
            return amount;
        }
    }
}
