namespace GodNetClient.NetCore {
	public enum NetMessageType {
		CONNECTED,
		DISCONNECTED,
		MESSAGE,
	}

	// reply of an rpc: the reply data and its error code (ErrCode.EC_Success when it went well)
	public delegate void NetCallBack(object data, int ec);

	// receives the queued network events on the main thread; msg is null for CONNECTED / DISCONNECTED
	public delegate void MessageListener(NetMessageType type, NetMessage msg);

	public class NetMessage {
		public int msgTagType;
		// request: the rpc's temporary id; reply: the error code
		public int session;
		public object data;

		// message type, for a reply the temporary id of its request
		public int type { get { return msgTagType & NetCore.TYPE_MASK; } }

		public bool isReply { get { return NetCore.TagSign(msgTagType) == TAG_SIGN.RESPONSE; } }
	}
}
