using Config;
using Common;
using Config.Parser;

// ReSharper disable once CheckNamespace
public class ItemGetInfoParser : CsvParser<ItemGetInfo,ItemGetInfoDeserializer>
{
}
