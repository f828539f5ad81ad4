/*
 * Totals the upgrade materials an equipment item has paid to reach its upgrade level, by merging
 * the Items maps of its rows level by level.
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
    public class EquipUpgradeMatInfoParser : DoubleKeyCsvParser<EquipUpgradeMatInfo, int, int, EquipUpgradeMatInfoDeserializer>
    {
        public Dictionary<int, int> GetUpgradeAllMaterials(int itemId, int upgradeLevel)
        {
            Dictionary<int, int> materials = new Dictionary<int, int>();
            // Starts at 2 because new equipment begins at UpgradeLevel 1 in GenerateItemParams;
            // e.g. upgradeLevel 3 sums rows 2 and 3, while 1 or less returns an empty map.
            for (int i = 2; i <= upgradeLevel; i++)
            {
                EquipUpgradeMatInfo info = Get(itemId, i);
                foreach (var kv in info.Items)
                {
                    // Counts for the same material across levels are added, e.g. 5 at level 2 and
                    // 8 at level 3 give 13.
                    if (!materials.ContainsKey(kv.Key))
                    {
                        materials.Add(kv.Key, kv.Value);
                    }
                    else
                    {
                        materials[kv.Key] += kv.Value;
                    }
                }
            }
            return materials;
        }
    }
}
