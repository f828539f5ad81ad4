/*
 * Defines the furniture config row and the furniture state kept on an item. FurnitureInfo is
 * linked to its item by FurnitureInfoParser and gives a new item an ItemParamFurniture at level 1.
 * ItemParamFurniture holds just that level.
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
    [ConfigAttribute("Config/furniture.csv", typeof(KeyCsvParser<,>), ParsePhase.Config)]
    public class FurnitureInfo : ItemPartInfo, IConfig
    {
        /// <summary>
        /// Must match an ItemInfo key, because FurnitureInfoParser looks the item up by it.
        /// </summary>
        [CsvKeyAttribute]
        public int ClassId;
        [CsvColumnAttribute]
        public Dictionary<int, int> RepairCost;
        [CsvColumnAttribute]
        public bool CanLevelUp;
        [CsvColumnAttribute]
        public int MaxLevel;

        [CsvColumnAttribute]
        public int PropId;
        [CsvColumnAttribute]
        public PropType PropType;

        public override void GenerateItemParams(ItemData item)
        {
            // An item that already carries furniture state keeps it, so its level is not reset to
            // 1.
            if (item.ExistParam(typeof(ItemParamFurniture)))
            {
                return;
            }
            ItemParamFurniture param = new ItemParamFurniture()
            {
                Level = 1,
            };
            item.AddParam(param);
        }
    }
    
    public class ItemParamFurniture : ItemParam
    {
        [Key(0)]
        public int Level;
        public override ushort GetOpCode()
        {
            return 24327;
        }
    }
}
