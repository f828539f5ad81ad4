using Config;
using Common;
using Config.Parser;

// ReSharper disable once CheckNamespace
public class HomeFurnitureLevelUpInfoParser : DoubleKeyCsvParser<HomeFurnitureLevelUpInfo, int, int, HomeFurnitureLevelUpInfoDeserializer>
{
}
