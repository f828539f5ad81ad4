using GodNetClient.NetCore;

namespace GodNetClient {
	// TcpGodNetClient is internal: the game creates its client here
	public static class GodNetClientFactory {
		public static IGodNetClient CreateTcpClient(NetConfig cfg, RecBuffer rb, MessageListener msgListener) {
			return new TcpGodNetClient(cfg, rb, msgListener);
		}
	}
}
