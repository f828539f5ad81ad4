using Config;
using Common;
using Config.Parser;

// ReSharper disable once CheckNamespace
public class ProfessionInfoParser : KeyCsvParser<ProfessionInfo, Profession,ProfessionInfoDeserializer>
{
}
