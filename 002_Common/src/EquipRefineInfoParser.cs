using Config;
using Common;
using Config.Parser;

// ReSharper disable once CheckNamespace
public class EquipRefineInfoParser : KeyCsvParser<EquipRefineInfo, int,EquipRefineInfoDeserializer>
{
}
