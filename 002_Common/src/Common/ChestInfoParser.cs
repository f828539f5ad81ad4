/*
 * After the chest rows are parsed, links each chest to the item row with the same class id in both
 * directions: the item's part info points to the chest and the chest's item info points to the
 * item.
 */
#pragma warning disable 0219

namespace Common
{
    public class ChestInfoParser : global::Config.Parser.KeyCsvParser<ChestInfo, int, ChestInfoDeserializer>
    {
        public override void PostParse()
        {
            base.PostParse();
            foreach (var kv in configs)
            {
                var info = kv.Value;
                var itemInfo = global::Config.ConfigManager.Instance.GetParser<ItemInfoParser>().Get(info.ClassId);
                itemInfo.PartInfo = info;
                info.ItemInfo = itemInfo;
            }
        }
    }
}
