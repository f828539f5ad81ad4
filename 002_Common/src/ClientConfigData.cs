/*
 * Launch-phase client settings that the config system loads from a JSON file.
 */
using Config;
using Config.Parser;

// 客户端配置，从json文件读取
[Config("Config/client_config.json", typeof(JsonParser<>), ParsePhase.Launch)]
public class ClientConfigData : IConfig
{
    public string AppId;
    public string Channel;
    public bool EnableDataRangersSdk;
}
