/*
 * Holds one process-wide serializer behind the static Instance and routes message encoding and
 * decoding through it. Empty cases never reach the serializer: null data serializes to nothing,
 * and an empty segment decodes to null. SetupSerializer must run before any non-empty call.
 */
using System;

namespace GodNetClient {
	public class NetMessageRegister {
		public static readonly NetMessageRegister Instance = new NetMessageRegister();

		private static readonly ArraySegment<byte> Empty = new ArraySegment<byte>(new byte[0]);

		// Serializer proxy
		private INetMessageSerializer mySerializer;
		public INetMessageSerializer Serializer { get { return mySerializer; } }

		// setup serializer
		public void SetupSerializer(INetMessageSerializer serializer) {
			mySerializer = serializer;
		}

		/// <summary>
		/// For null data this returns the shared zero-length Empty segment without touching the
		/// serializer.
		/// </summary>
		public ArraySegment<byte> Serialize(int msgType, object dataObj) {
			if (dataObj == null) {
				return Empty;
			}
			return mySerializer.Serialize(msgType, dataObj);
		}

		public int Serialize(ref byte[] buffer, int offset, int msgType, object dataObj) {
			if (dataObj == null) {
				return 0;
			}

			return mySerializer.Serialize(ref buffer, offset, msgType, dataObj);
		}

		public object Deserialize(int msgType, ArraySegment<byte> seg) {
			if (seg.Count == 0) {
				return null;
			}
			return mySerializer.Deserialize(msgType, seg);
		}
	}
}
