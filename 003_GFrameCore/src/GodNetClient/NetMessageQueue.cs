using System.Collections.Concurrent;
using GodNetClient.NetCore;

namespace GodNetClient {
	/// <summary>
	/// Filled on the socket's thread, emptied by Update on the main thread, which hands each entry
	/// to the registered listener in arrival order.
	/// </summary>
	public class NetMessageQueue {
		private struct Entry {
			public NetMessageType type;
			public NetMessage msg;
		}

		private ConcurrentQueue<Entry> myQueue = new ConcurrentQueue<Entry>();
		private MessageListener myListener;

		public void RegisterListener(MessageListener listener) {
			myListener = listener;
		}

		public void UnRegisterListener() {
			myListener = null;
		}

		public void Push(NetMessage msg) {
			Push(NetMessageType.MESSAGE, msg);
		}

		public void Push(NetMessageType type, NetMessage msg) {
			myQueue.Enqueue(new Entry { type = type, msg = msg });
		}

		public void Update() {
			Entry e;
			while (myQueue.TryDequeue(out e)) {
				MessageListener listener = myListener;
				if (listener == null) {
					continue;
				}
				listener(e.type, e.msg);
			}
		}
	}
}
