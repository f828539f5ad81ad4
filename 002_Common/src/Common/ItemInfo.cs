/*
 * Describes one item.csv row keyed by ClassId, covering display, pricing, selling, drop, stacking,
 * expiry and auto-increase settings. OnLoaded reconciles Rank and Quality after parsing: a missing
 * rank is derived from quality, and otherwise quality is derived from rank. It also picks the
 * matching rank-text source. Description lookup goes to the attached PartInfo when there is one.
 * Price lookups read the Price dictionary directly.
 */
using System;
using System.Collections.Generic;

namespace Common
{
    /// <summary>
    ///     ClassId,               出厂ID              Number
    ///     Name,                  名称                String
    ///     Icon,                  图标                String
    ///     ItemType,              道具类型            ItemType
    ///     ClassKind,             道具分类            ElementType
    ///     Price,                 价格 <货币类型，价格> Map<Int,int>
    ///     CanRepeat,             可否重复获得        Boolean
    ///     AgioItemId,            获得增值道具        Number
    ///     AgioAmount,            获得增值数量        Number
    ///     CanSell,               可出售              Boolean
    ///     SellPrice,             售出价格            Number
    ///     SellItemId,            售出道具            Number
    ///     CanDrop,               暴击掉落            Boolean
    ///     DropLevel,             掉落层数            Number
    ///     ShowInBag,             显示背包            Boolean
    ///     CanOverlap,            可重叠              Boolean
    ///     ExpireTime,            时效(天)            Number
    ///     AutoIncrease,          自动增加            Number
    ///     AutoIncreaseSpd,       自增加间隔          Number
    ///     AutoIncreaseMaxCount,  自增加上限          Number
    /// </summary>
    [Config.ConfigAttribute("Config/item.csv", typeof(Config.Parser.KeyCsvParser<ItemInfo, int>))]
    public class ItemInfo : Config.IConfig
    {
        [Config.Parser.CsvKeyAttribute]
        public int ClassId;

        [Config.Parser.CsvColumnAttribute]
        public string Name; // *

        [Config.Parser.CsvColumnAttribute]
        public string Icon; // *

        [Config.Parser.CsvColumnAttribute]
        public string IconEffect; // *

        /// <summary>
        /// -1 means the column was left empty, and OnLoaded then derives the rank from Quality.
        /// </summary>
        [Config.Parser.CsvColumnAttribute]
        public int Rank = -1; // *

        [Config.Parser.CsvColumnAttribute]
        public ItemType ItemType; // *

        [Config.Parser.CsvColumnAttribute]
        public ElementType ElementType;

        /// <summary>
        /// Maps money id to price. It starts null, and the lookup methods below read it directly.
        /// </summary>
        [Config.Parser.CsvColumnAttribute]
        public Dictionary<int, int> Price = null; // *

        [Config.Parser.CsvColumnAttribute]
        public bool CanRepeat; // *

        [Config.Parser.CsvColumnAttribute]
        public int AgioItemId; // *

        [Config.Parser.CsvColumnAttribute]
        public int AgioAmount; // *

        [Config.Parser.CsvColumnAttribute]
        public bool CanSell; // *

        [Config.Parser.CsvColumnAttribute]
        public int SellPrice; // *

        [Config.Parser.CsvColumnAttribute]
        public int SellItemId; // *

        [Config.Parser.CsvColumnAttribute]
        public bool CanDrop; // *

        [Config.Parser.CsvColumnAttribute]
        public int DropLevel; // *

        [Config.Parser.CsvColumnAttribute]
        public int DropWeight; // *

        [Config.Parser.CsvColumnAttribute]
        public int DropWeightGroup; // *

        [Config.Parser.CsvColumnAttribute]
        public bool ShowInBag; // *

        [Config.Parser.CsvColumnAttribute]
        public bool CanOverlap; // *

        [Config.Parser.CsvColumnAttribute]
        public float ExpireTime; // *
        /// <summary>
        /// Const.DATETIME_NONE marks a row with no fixed expiry date.
        /// </summary>
        [Config.Parser.CsvColumnAttribute]
        public DateTime ExpireDayTime = Const.DATETIME_NONE; // *
        [Config.Parser.CsvColumnAttribute]
        public bool AutoIncrease; // *

        [Config.Parser.CsvColumnAttribute]
        public float AutoIncreaseSpd; // *

        [Config.Parser.CsvColumnAttribute]
        public int AutoIncreaseMaxCount; // *


        /// <summary>
        /// Has no CSV attribute, so it is not read from item.csv; GetDesc uses it when it is set.
        /// </summary>
        public ItemPartInfo PartInfo;

        [Config.Parser.CsvColumnAttribute]
        public Quality Quality; // *

        [Config.Parser.CsvColumnAttribute]
        public int Score; // *

        public int GetPrice(int moneyId)
        {
            // A missing money id gives 0, the default out value, which cannot be told apart from a
            // real price of 0.
            Price.TryGetValue(moneyId, out var price);
            return price;
        }

        public int GetPrice(ItemType itemType)
        {
            // The ItemType value is used as a money id; for example the Money item type's number
            // is looked up as a key.
            return GetPrice((int)itemType);
        }

        public bool TryGetPrice(int moneyId, out int price)
        {
            // Use this instead of GetPrice when a price of 0 must be told apart from no price.
            return Price.TryGetValue(moneyId, out price);
        }

        public bool HasPrice(int moneyId)
        {
            return Price.ContainsKey(moneyId);
        }
        public string GetDesc()
        {
            // A part-specific description overrides the plain item_desc_ text.
            if (PartInfo != null)
            {
                return PartInfo.GetDesc();
            }
            else
            {
                return _GetDesc();
            }
        }
        private string _GetDesc()
        {
            return Formula.GetItemDesc(ClassId);
        }

        // 实现多态的潜规则
        private Func<string> GetRankTextAction;

        // 获取装备品阶，元素等级都可能有变化
        private string GetRankText()
        {
            // The delegate is null until OnLoaded runs.
            return GetRankTextAction.Invoke();
        }

        public void OnLoaded()
        {
            // Example: Rank -1 with Quality 2 becomes Rank 6 and uses the quality name. Rank 7
            // sets Quality 2 (7 / 3) and uses the item_rank_7 text.
            if (Rank == -1)
            {
                Rank = Formula.Quality2Rank(Quality);
                GetRankTextAction = () => { return Formula.GetItemQualityText(Quality); };
            }
            else
            {
                Quality = Formula.Rank2Quality(Rank);
                GetRankTextAction = () => { return Formula.GetItemRankText(Rank); };
            }
        }

    }
}
