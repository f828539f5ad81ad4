/*
 * Precomputes item lookup tables for each stretch of time between the moments when any collection
 * item's availability window opens or closes. Lookups are served from the table for the current
 * time. Init reads the windows already loaded into TimeLimitManager and samples each interval at
 * its midpoint to decide which items are available. It then builds per-type lists from all
 * available items, plus per-rank and rank-and-type tables from the droppable ones. Each table is
 * keyed by its interval's end in milliseconds on the DateTime tick scale, and GetConfig picks the
 * first table whose end is still ahead of the current server time.
 */
using System;
using System.Collections.Generic;
using Config;
using Common;

namespace Common
{
    /**
    * 道具管理
    */
    public class ItemManager
    {
        private Dictionary<long, TimeLimitConfig> myTimeLimitConfig = new Dictionary<long, TimeLimitConfig>();

        public static ItemManager Instance = new ItemManager();

        public void Init() {
            myTimeLimitConfig.Clear();
            var allItems = ConfigManager.Instance.GetParser<ItemInfoParser>().GetAll();
            var timeList = new List<DateTime>();
            // Fixed outer bounds plus the current moment. With no limits at all this gives two
            // intervals, [2020, now) and [now, 2050), and so two tables.
            timeList.Add(new DateTime(2020, 1, 1, 0, 0, 0, DateTimeKind.Utc));
            timeList.Add(DateTime.UtcNow);
            timeList.Add(new DateTime(2050, 1, 1, 0, 0, 0, DateTimeKind.Utc));
            foreach (var kv in TimeLimitManager.Instance.myCollectionLimitConfig) {
                // Contains skips repeated boundaries, which would otherwise create zero-length
                // intervals.
                if (kv.Value.HasEnableTime && !timeList.Contains(kv.Value.EnableTime))
                {
                    timeList.Add(kv.Value.EnableTime);
                }
                if (kv.Value.HasDisableTime && !timeList.Contains(kv.Value.DisableTime))
                {
                    timeList.Add(kv.Value.DisableTime);
                }
            }
            timeList.Sort();
            for (var i = 0; i < timeList.Count - 1; i++) {
                // Every enable and disable time is a boundary, so an item's status cannot change
                // inside an interval and the midpoint stands for all of it. For example,
                // boundaries on day 10 and day 20 give a sample on day 15.
                DateTime halfTime = timeList[i] + new TimeSpan((timeList[i + 1] - timeList[i]).Ticks / 2);
                TimeLimitConfig config = new TimeLimitConfig();
                var myTypedItems = config.myTypedItems;
                var myRankItems = config.myRankItems;
                var myRankTypedItems = config.myRankTypedItems;
                foreach (var item in allItems) {
                    if (TimeLimitManager.Instance.IsItemLimit(item.ClassId, halfTime)) {
                        continue;
                    }
                    List<ItemInfo> list;
                    if (!myTypedItems.TryGetValue(item.ItemType, out list)) {
                        list = new List<ItemInfo>();
                        myTypedItems.Add(item.ItemType, list);
                    }
                    list.Add(item);
                    // Items that cannot drop stay in the per-type lists but are left out of the
                    // rank tables.
                    if (!item.CanDrop)
                    {
                        continue;
                    }
                    if (!myRankItems.TryGetValue(item.Rank, out list)) {
                        list = new List<ItemInfo>();
                        myRankItems.Add(item.Rank, list);
                    }
                    list.Add(item);
                    AddToTypedDict(item, GetTypedDictByRank(item.Rank, myRankTypedItems));
                }
                foreach (var kv in myTypedItems)
                {
                    // Only the per-type lists are sorted. The rank lists keep config order.
                    kv.Value.Sort((x, y) => ItemSortRule(x, y));
                }
                // Tables are added in ascending end time, which is the order GetConfig walks them.
                myTimeLimitConfig.Add(TimeManager.TickToTime(timeList[i+1].Ticks), config);
            }
        }
        private Dictionary<ItemType, List<ItemInfo>> GetTypedDictByRank(int rank, Dictionary<int, Dictionary<ItemType, List<ItemInfo>>> dict)
        {
            Dictionary<ItemType, List<ItemInfo>> typedDict;
            if (!dict.TryGetValue(rank, out typedDict)) {
                typedDict = new Dictionary<ItemType, List<ItemInfo>>();
                dict.Add(rank, typedDict);
            }
            return typedDict;
        }
        /// <summary>
        /// Adds the item to its own type's list and to the ItemType.None list, which gathers every
        /// type for that rank. It returns the None list.
        /// </summary>
        private List<ItemInfo> AddToTypedDict(ItemInfo info, Dictionary<ItemType, List<ItemInfo>> typedDict)
        {
            List<ItemInfo> list;
            if (!typedDict.TryGetValue(info.ItemType, out list)) {
                list = new List<ItemInfo>();
                typedDict.Add(info.ItemType, list);
            }
            list.Add(info);

            if (!typedDict.TryGetValue(ItemType.None, out list))
            {
                list = new List<ItemInfo>();
                typedDict.Add(ItemType.None, list);
            }
            list.Add(info);

            return list;
        }

        private TimeLimitConfig GetConfig() {
            var time = TimeManager.Instance.GetTime();
            foreach (var kv in myTimeLimitConfig)
            {
                if (time < kv.Key)
                {
                    return kv.Value;
                }
            }
            return myTimeLimitConfig[myTimeLimitConfig.Count - 1];
        }

        /// <summary>
        /// Returns null when no droppable item of that rank is available now.
        /// </summary>
        public List<ItemInfo> GetItemsByRank(int rank) {
            List<ItemInfo> list;
            GetConfig().myRankItems.TryGetValue(rank, out list);
            return list;
        }

        public Dictionary<ItemType, List<ItemInfo>> GetTypedItemsByRank(int rank)
        {
            Dictionary<ItemType, List<ItemInfo>> dict;
            GetConfig().myRankTypedItems.TryGetValue(rank, out dict);    
            return dict;
        }

        /// <summary>
        /// Passing ItemType.None returns all droppable items of the rank.
        /// </summary>
        public List<ItemInfo> GetRankTypedItems(int rank, ItemType type)
        {
            var typedDict = GetTypedItemsByRank(rank);
            if (typedDict == null)
            {
                return null;
            }
            List<ItemInfo> list;
            typedDict.TryGetValue(type, out list);
            return list;
        }

        /// <summary>
        /// Orders by rank, then by money price, then by class id. For example, with equal rank,
        /// prices 50 and 30, and ids 4 and 9, the result is 20*100 - 5 = 1995, so the cheaper item
        /// comes first.
        /// </summary>
        private int ItemSortRule(ItemInfo xInfo, ItemInfo yInfo)
        {
            return (xInfo.Rank - yInfo.Rank) * 10000000 + (xInfo.GetPrice(ItemType.Money) - yInfo.GetPrice(ItemType.Money)) * 100 + xInfo.ClassId - yInfo.ClassId;
        }

        /// <summary>
        /// Per-type lists also include items that cannot drop.
        /// </summary>
        public List<ItemInfo> GetItemsByType(ItemType type) {
            List<ItemInfo> list;
            GetConfig().myTypedItems.TryGetValue(type, out list);
            return list;
        }
    }
}
