using Config.Parser;

// 客户端自己从json文件里解析数据的解析器
public class ClientConfigDataParser : JsonParser<ClientConfigData> { }
