/*
 * Keeps the level-up material rows as a list and totals the experience that consumed materials add
 * to equipment. PostParse must run before GetAllList, because AllInfos is only filled there.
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
    public class EquipLevelMatInfoParser : KeyCsvParser<EquipLevelMatInfo, int, EquipLevelMatInfoDeserializer>
    {
        protected List<EquipLevelMatInfo> AllInfos;
        public override void PostParse()
        {
            base.PostParse();
            AllInfos = new List<EquipLevelMatInfo>(GetAll());
        }
        /// <summary>
        /// Returns the stored list itself, so a caller that sorts it, as
        /// ItemSplitInfoParser.SplitItem does, reorders it for later callers.
        /// </summary>
        public List<EquipLevelMatInfo> GetAllList()
        {
            return AllInfos;
        }

        /// <summary>
        /// Keys of materials are player item keys resolved through player.GetItem; e.g. Exp 100
        /// used 3 times plus Exp 500 used once gives 800, and items without a row add 0.
        /// </summary>
        public int CalcLevelMatAddExp(Player player, Dictionary<int, int> materials)
        {
            if (materials == null || materials.Count == 0)
            {
                return 0;
            }
            int allExp = 0;
            foreach (var kv in materials)
            {
                ItemData itemData = player.GetItem(kv.Key);
                var info = Get(itemData.Id);
                if (info != null)
                {
                    allExp += info.Exp * kv.Value;
                }
            }
            return allExp;
        }
    }
}
