/// <summary>
/// Holds the server endpoint the client connects to as one ServerConfig. IP and Port always read
/// through myCurrentServer, so replacing that object switches the endpoint.
/// </summary>
[System.Serializable]
public class ServerConfig
{
    public string name; // 服务器名字
    public string ip; // 服务器ip
    public int port; // 服务器端口
}

// 频道，即服务器的抽象。为了支持周年庆的时候没法正常开服避开周年庆流量的时候让玩家改服务器，就写这个频道的概念，配置文件，还有一个可设置的按钮
// 现在是支持单个服务器
public class ChannelManager
{
    public static ChannelManager Instance = new ChannelManager();

    /// <summary>
    /// Until replaced, connections go to the loopback address on port 9222.
    /// </summary>
    public ServerConfig myCurrentServer = new ServerConfig
    {
        name = "local",
        ip = "127.0.0.1",
        port = 9222,
    };

    public string IP { get { return myCurrentServer.ip; } }
    public int Port { get { return myCurrentServer.port; } }

    private void Awake()
    {
        Instance = this;
    }

    private void OnDestroy()
    {
        Instance = null;
    }
}
