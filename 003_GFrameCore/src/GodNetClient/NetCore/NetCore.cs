using System;
using UnityEngine;

namespace GodNetClient.NetCore {
	// where a tagged message comes from (bits 24..27 of the tag)
	public enum TAG_SOURCE {
		NONE = 0,
		CONNECTION = 1,
	}

	// what a tagged message is (bits 28..31 of the tag): a request, the reply to one, or neither (a push)
	public enum TAG_SIGN {
		NONE = 0,
		REQUEST = 1,
		RESPONSE = 2,
	}

	/// <summary>
	/// Helpers that TcpGodNetClient and NetRpc call as statics (using static).
	/// A tag is msgType in its low 24 bits, then the source, then the sign in the top 4 bits.
	/// </summary>
	public static class NetCore {
		internal const int TYPE_MASK = 0x00ffffff;

		public static int Tag(int msgType, TAG_SOURCE source, TAG_SIGN sign) {
			return (msgType & TYPE_MASK) | ((int)source << 24) | ((int)sign << 28);
		}

		internal static TAG_SIGN TagSign(int msgTagType) {
			return (TAG_SIGN)((msgTagType >> 28) & 0xf);
		}

		// queue a connection event (CONNECTED / DISCONNECTED) for the main thread
		public static void QueueNetMessage(NetMessageQueue mq, NetMessageType type) {
			mq.Push(type, null);
		}

		public static void Log(string msg) {
			Debug.Log(msg);
		}

		public static void LogError(string msg) {
			Debug.LogError(msg);
		}

		public static void LogError(Exception e, string fmt, params object[] args) {
			Debug.LogError(string.Format(fmt, args) + "\n" + e);
		}
	}
}
