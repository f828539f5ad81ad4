/*
 * Loads item records and calls OnLoaded on each one after the base PostParse for the parsed
 * dictionary has run; Validate adds nothing beyond the base check. Equipment and furniture parsers
 * later attach their rows to these records as PartInfo.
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
    public class ItemInfoParser : KeyCsvParser<ItemInfo, int, ItemInfoDeserializer>
    {
        protected override void PostParse(Dictionary<int, ItemInfo> configs)
        {
            base.PostParse(configs);
            foreach (KeyValuePair<int, ItemInfo> item in configs)
            {
                item.Value.OnLoaded();
            }
        }

        public override void Validate()
        {
            base.Validate();
        }
    }
}
