using Config;
using Common;
using Config.Parser;

// ReSharper disable once CheckNamespace
public class ContainerInfoParser : KeyCsvParser<ContainerInfo, int,ContainerInfoDeserializer>
{
}
