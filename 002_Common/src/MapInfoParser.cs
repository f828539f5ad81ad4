using Config;
using Config.Type;
using Config.Parser;
using Config.ParserManager;

// ReSharper disable once CheckNamespace
public class MapInfoParser : KeyCsvParser<MapInfo, int,MapInfoDeserializer>
{
}
