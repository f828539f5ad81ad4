using GFrameCore;
using MessagePack;

namespace GodNetClient.NetCore {
	// base of request bodies
	[MessagePackObject(false)]
	public class RequestData : GSerializable {
		public override ushort GetOpCode() => 2014;
	}

	// base of reply bodies
	[MessagePackObject(false)]
	public class ResponseData : GSerializable {
		public override ushort GetOpCode() => 2015;
	}
}
