/*
 * Holds public item dictionaries grouped by rank, by rank and then item type, and by item type
 * alone; all start empty and nothing here fills them.
 */
using System.Collections.Generic;

namespace Common
{
    class TimeLimitConfig
    {
        public Dictionary<int, List<ItemInfo>> myRankItems =
            new Dictionary<int, List<ItemInfo>>();
        public Dictionary<int, Dictionary<ItemType, List<ItemInfo>>> myRankTypedItems =
            new Dictionary<int, Dictionary<ItemType, List<ItemInfo>>>();
        public Dictionary<ItemType, List<ItemInfo>> myTypedItems =
            new Dictionary<ItemType, List<ItemInfo>>();
    }
}
