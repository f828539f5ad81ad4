/*
 * Row of the item split table keyed by ClassId, with four material id and count column pairs;
 * ItemSplitInfoParser copies the pairs with a positive id and count into Materials, which
 * SplitItem uses as the base yield.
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
    [ConfigAttribute("Config/item_split.csv", typeof(KeyCsvParser<,>), ParsePhase.Config)]
    public class ItemSplitInfo : IConfig
    {
        [CsvKeyAttribute]
        public int ClassId;
        [CsvColumnAttribute]
        public int Material1;
        [CsvColumnAttribute]
        public int Count1;
        [CsvColumnAttribute]
        public int Material2;
        [CsvColumnAttribute]
        public int Count2;
        [CsvColumnAttribute]
        public int Material3;
        [CsvColumnAttribute]
        public int Count3;
        [CsvColumnAttribute]
        public int Material4;
        [CsvColumnAttribute]
        public int Count4;

        /// <summary>
        /// Not a CSV column; it is filled per row in ItemSplitInfoParser.PostParse and is empty
        /// until then.
        /// </summary>
        public Dictionary<int, int> Materials = new Dictionary<int, int>();
    }
}
