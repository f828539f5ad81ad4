using Config;
using Common;
using Config.Parser;

// ReSharper disable once CheckNamespace
public class StageEntryInfoParser : KeyCsvParser<StageEntryInfo, int,StageEntryInfoDeserializer>
{
}
