using Config;
using Common;
using Config.Parser;

// ReSharper disable once CheckNamespace
public class RewardConfigInfoParser : KeyCsvParser<RewardConfigInfo, int,RewardConfigInfoDeserializer>
{
}
