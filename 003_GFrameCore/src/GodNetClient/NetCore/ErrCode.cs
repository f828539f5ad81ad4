namespace GodNetClient.NetCore {
	/// <summary>
	/// Codes of the network layer; the game's codes (Common.ErrCode) extend this class.
	/// </summary>
	public class ErrCode {
		public const int EC_Success = 0;
		// the connection could not be made
		public const int EC_ConnectFailed = 7;
		// a request was made while not connected
		public const int EC_NotConnected = 11;
		// the connection went away before the reply came (NetRpc.Destroy)
		public const int EC_Disconnected = 12;
	}
}
