/*
 * Maps an equipment level to the UpgradeLevel of the row whose LevelLimit is the smallest one
 * still at least that level.
 */
using MessagePack;
using Config;
using Config.Parser;

#pragma warning disable CS0169 // Field is never used
#pragma warning disable CS8632 // '?' annotation outside a '#nullable' annotation context
#pragma warning disable CS9107 // Parameter is captured into the state of the enclosing type and its value is also passed to the base constructor

namespace Common
{
    public class EquipUpgradeInfoParser : KeyCsvParser<EquipUpgradeInfo, int, EquipUpgradeInfoDeserializer>
    {
        public int CalcUpgradeLevel(int level)
        {
            // Starting at int.MaxValue lets the first qualifying row win; e.g. limits 10, 20, 30
            // and level 15 select the limit-20 row, and ties keep the earlier row.
            int recordLevelLimit = int.MaxValue;
            EquipUpgradeInfo match = null;
            foreach (EquipUpgradeInfo info in GetAll())
            {
                if (info.LevelLimit >= level)
                {
                    if (info.LevelLimit < recordLevelLimit)
                    {
                        recordLevelLimit = info.LevelLimit;
                        match = info;
                    }
                }
            }
            if (match != null)
            {
                return match.UpgradeLevel;
            }
            // 0 when no row's limit reaches the level, e.g. level 40 with limits 10, 20 and 30.
            return 0;
        }
    }
}
