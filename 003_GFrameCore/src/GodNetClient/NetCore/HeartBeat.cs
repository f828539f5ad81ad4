using System.Diagnostics;

namespace GodNetClient.NetCore {
	public class NetConfig {
		// milliseconds between two heartbeats
		public int heartBeatInterval = 5000;
		// milliseconds without a reply or a heartbeat from the server before the connection is given up
		public int heartBeatTimeout = 20000;
	}

	/// <summary>
	/// Driven on the socket's thread (TIMER_LOOP): sends a heartbeat (tag 13) every interval; the
	/// server answers it with tag 13. Replies and heartbeats from the server reset the timeout.
	/// </summary>
	public class HeartBeat {
		public const int HEART_BEAT_TYPE = 13;

		private IGodNetClient myClient;
		private NetConfig myCfg;
		private Stopwatch myWatch = Stopwatch.StartNew();
		private long myLastReceive;
		private long myLastSend;

		public HeartBeat(IGodNetClient client, NetConfig cfg) {
			myClient = client;
			myCfg = cfg;
		}

		public void OnReceiveMessage() {
			myLastReceive = myWatch.ElapsedMilliseconds;
		}

		// true: nothing came back in time, give the connection up
		public bool DriveOnce() {
			long now = myWatch.ElapsedMilliseconds;
			if (now - myLastReceive >= myCfg.heartBeatTimeout) {
				NetCore.Log("net: heart beat timeout");
				return true;
			}
			if (now - myLastSend >= myCfg.heartBeatInterval) {
				myLastSend = now;
				myClient.Send(0, HEART_BEAT_TYPE, 0, null);
			}
			return false;
		}
	}
}
