/*
 * Rows of Config/random_reward.csv, each bound in PostParse to the ItemInfo with the same Id and
 * back, so ItemInfoParser must be parsed first. GetItemListByPackage expands a row into candidate
 * items, taken either from its explicit IdList or from ItemManager's items of its Rank for each
 * listed ItemType.
 */
using Config;
using Config.Parser;
using System.Collections.Generic;
namespace Common
{
    /// <summary>
    /// 修改记录 Config/random_reward.csv
    /// 每列支持list类型，通过逗号分割多个值，同时可指定数量，如101-100-5 代表在id=101，count = 100,weight 5, count不指定默认为1
    /// </summary>
    [Config("Config/random_reward.csv", typeof(KeyCsvParser<,>))]
    public class RandomRewardInfo : ItemPartInfo, IConfig
    {
        [CsvKey]
        public int Id;
        [CsvColumn]
        public List<ItemType> ItemTypes;
        [CsvColumn]
        public int Rank;
        [CsvColumn]
        public List<int> IdList;
        [CsvColumn]
        public int MinCount;
        [CsvColumn]
        public int MaxCount;
        [CsvColumn]
        public int LevelCountId;

        /// <summary>
        /// A virtual hook that accepts every item unless overridden.
        /// </summary>
        public virtual bool FilterCollection(ItemInfo info) { return true; }
    }

    public class RandomRewardInfoParser : KeyCsvParser<RandomRewardInfo, int, RandomRewardInfoDeserializer>
    {
        public override void PostParse()
        {
            base.PostParse();
            var itemInfoParser = ConfigManager.Instance.GetParser<ItemInfoParser>();
            foreach (var item in configs)
            {
                var info = item.Value;
                var itemInfo = itemInfoParser.Get(info.Id);
                itemInfo.PartInfo = info;
                info.ItemInfo = itemInfo;
            }
        }

        public List<ItemInfo> GetItemListByPackage(int Id)
        {
            var info = Get(Id);
            List<ItemInfo> itemInfos;
            // A non-empty IdList takes precedence, and ItemTypes is then ignored. An IdList of
            // 101,102 yields those two items in that order.
            if (info.IdList != null && info.IdList.Count > 0)
            {
                itemInfos = new List<ItemInfo>();
                foreach (var id in info.IdList)
                {
                    var itemInfo = ConfigManager.Instance.GetParser<ItemInfoParser>().Get(id);
                    itemInfos.Add(itemInfo);
                }
            }
            else
            {
                itemInfos = new List<ItemInfo>();
                // The lists for each rank and type are concatenated, and types for which
                // ItemManager returns null are skipped. A type listed twice adds its items twice.
                foreach (var itemType in info.ItemTypes)
                {
                    var list = ItemManager.Instance.GetRankTypedItems(info.Rank, itemType);
                    if (list != null)
                    {
                        itemInfos.AddRange(list);
                    }
                }
            }
            return itemInfos;
        }
    }
}
