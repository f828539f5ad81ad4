using Config;
using Common;
using Config.Parser;

// ReSharper disable once CheckNamespace
public class MapInfoParser : KeyCsvParser<MapInfo, int,MapInfoDeserializer>
{
}
