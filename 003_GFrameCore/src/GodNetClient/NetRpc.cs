/*
 * Matches replies to outgoing requests. RPC files a callback under a fresh temporary type and
 * sends the request with that type as its session. ProcessMsg later finds the callback by the
 * reply's type, removes it and invokes it once. Destroy fails every pending callback with a
 * disconnected error and null data.
 */
using System.Collections.Generic;
using GodNetClient.NetCore;
using static GodNetClient.NetCore.NetCore;

namespace GodNetClient {
	public class NetRpc {
		private IGodNetClient myNetClient;

		public NetRpc(IGodNetClient netClient)  {
			myNetClient = netClient;
		}

		/// <summary>
		/// The shared counter is incremented before use, so the first id is built from 2. Setting
		/// bit 0x00800000 marks the id as temporary within 24 bits.
		/// </summary>
		private static int QueryTemp() {
			sTempType++;
			// 24-bit types with the top bit set
			return (sTempType & TYPE_MASK) | 0x00800000;
		}

		private static int sTempType = 1;
		private Dictionary<int, RpcCall> myRpcCBs = new Dictionary<int, RpcCall>();

		private class RpcCall {
			public int msgType;
			public NetCallBack callBack;
		}

		// ------------------------------------------        
		// destroy all rpc object
		public void Destroy() {
			foreach (var opItem in myRpcCBs) {
				NetCallBack cb = opItem.Value.callBack;
				if (cb != null) {
					cb(null, ErrCode.EC_Disconnected);
				}
			}
		}

		// ------------------------------------------        
		// handle client msg

		public void RPC(int handle, int msgType, object dataObj, NetCallBack cb) {
			RpcCall call = new RpcCall();
			call.msgType = QueryTemp();
			call.callBack = cb;
			myRpcCBs[call.msgType] = call;

			int tagType = Tag(msgType, TAG_SOURCE.CONNECTION, TAG_SIGN.REQUEST);
			myNetClient.Send(handle, tagType, call.msgType, dataObj);
		}

		public void ProcessMsg(NetMessage msg) {
			RpcCall call;
			if (myRpcCBs.TryGetValue(msg.type, out call)) {
				NetCallBack cb = call.callBack;
				myRpcCBs.Remove(msg.type);
				cb?.Invoke(msg.data, msg.session);
			} else {
				LogError("rpc session cannot find RpcCall!!!!");
			}
		}
	}


}
