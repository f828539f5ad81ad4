using Config;
using Common;
using Config.Parser;

// ReSharper disable once CheckNamespace
public class FixedRewardInfoParser : KeyCsvParser<FixedRewardInfo, int,FixedRewardInfoDeserializer>
{
}
