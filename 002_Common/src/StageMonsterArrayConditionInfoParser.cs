using Config;
using Common;
using Config.Parser;

// ReSharper disable once CheckNamespace
public class StageMonsterArrayConditionInfoParser : KeyCsvParser<StageMonsterArrayConditionInfo, int,StageMonsterArrayConditionInfoDeserializer>
{
}
