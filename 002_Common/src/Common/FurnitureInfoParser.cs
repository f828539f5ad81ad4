/*
 * After the furniture table is parsed, links every furniture row and its item record both ways.
 * The item found by ClassId in ItemInfoParser gets the row as PartInfo, and the row keeps the
 * item, so ItemInfoParser must already hold the items.
 */
using MessagePack;
using Config.Parser;
using Config;

#pragma warning disable CS0169 // Field is never used
#pragma warning disable CS8632 // '?' annotation outside a '#nullable' annotation context
#pragma warning disable CS9107 // Parameter is captured into the state of the enclosing type and its value is also passed to the base constructor

namespace Common
{
    public class FurnitureInfoParser : KeyCsvParser<FurnitureInfo, int, FurnitureInfoDeserializer>
    {
        public override void PostParse()
        {
            base.PostParse();
            foreach(FurnitureInfo furniture in GetAll())
            {
                ItemInfo itemInfo = ConfigManager.Instance.GetParser<ItemInfoParser>().Get(furniture.ClassId);
                itemInfo.PartInfo = furniture;
                furniture.ItemInfo = itemInfo;
            }
        }
    }
}
