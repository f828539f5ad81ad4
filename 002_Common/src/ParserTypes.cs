/*
 * Registers the client-config JSON parser type with the config manager.
 */
using Config;

namespace Config
{
public static class ParserTypes
{
    public static void Register()
    {
        ConfigManager.Instance.RegisterType<ClientConfigDataParser>();
    }
}
}
