/*
 * Frames messages over a native TCP client and feeds received ones into a message queue. Send
 * writes a 16-byte header (marker, body length, handle, tag type, session) before the serialized
 * body. OnRecBytes parses 12-byte headers that carry no handle, deserializes each body and pushes
 * it to the queue. Connect and disconnect events become queued messages, and the timer callback
 * drives a heartbeat that connects, replies and heartbeat messages reset. After Destroy the queue
 * is null, which the listener paths check.
 */
using System;
using RalraVo;
using GodNetClient.NetCore;
using static GodNetClient.NetCore.NetCore;
namespace GodNetClient {

    // packet format
    // F0F0 {2} | now data length {2} | handle{4: connection handle} | msg type{4} |msg session{int}  serialized data{n}

    internal class TcpGodNetClient: IGodNetClient {

        const ushort myHeadInt = 0xF0F0;
        private AsioTcpClient myClient;
        private byte[] myRecBuffer;
        private HeartBeat myHeartBeat;
		private bool myConnected = false;

		private NetMessageQueue myNetMessageQueue;

        public NetMessageQueue MessageQueue { get { return myNetMessageQueue; } }
        /// <summary>
        /// The native client is given rb.bufPtr and rb.Len, while OnRecBytes reads from rb.buffer
        /// at the offsets the listener reports.
        /// </summary>
        public TcpGodNetClient(NetConfig cfg, RecBuffer rb, MessageListener msgListener) {
            myHeartBeat = new HeartBeat(this, cfg);
			myNetMessageQueue = new NetMessageQueue();
            myNetMessageQueue.RegisterListener(msgListener);
            myRecBuffer = rb.buffer;
            myClient = new AsioTcpClient(rb.bufPtr, rb.Len, MyDataListener);
        }

        /// <summary>
        /// This is the single entry point for native events. The value returned for MESSAGE and
        /// TIMER_LOOP goes back to AsioTcpClient, and other events return 0.
        /// </summary>
        private int MyDataListener(int eEventType, int offset, int msgLen) {
            switch(eEventType) {
                case (int)(AsioTcpClient.MESSAGE_TYPE.CONNECTION):
                    {
						myConnected = true;
                        NetMessageQueue mq = myNetMessageQueue;
						if (mq != null) {
							QueueNetMessage(mq, NetMessageType.CONNECTED);
						}
						myHeartBeat.OnReceiveMessage();
                        Log("C#: tcp connection suc!");
                    }
                    break;
                case (int)(AsioTcpClient.MESSAGE_TYPE.DISCONNECT):
                    {
						myConnected = false;
						NetMessageQueue mq = myNetMessageQueue;
						if (mq != null) {
							QueueNetMessage(mq, NetMessageType.DISCONNECTED);
						}
                        Log("C#: disconnect!");
                    }
                    break;
                case (int)(AsioTcpClient.MESSAGE_TYPE.MESSAGE):
                    return OnRecBytes(myRecBuffer, offset, msgLen);
                case (int)(AsioTcpClient.MESSAGE_TYPE.TIMER_LOOP):
                    return OnTimerLoop();
            }
            return 0;
        }

        private int OnTimerLoop() {
			if (myHeartBeat.DriveOnce()) {
				return -1;
			}
            return 100;
        }

        // return rec length
        private int OnRecBytes(byte[] readBuffer, int offset, int length) {
            // Only complete packets count toward totalUsedLen, so a failed read or a short body
            // returns the bytes of the packets finished so far and leaves a partial packet
            // unconsumed. For example, 30 bytes holding one packet with a 10-byte body use 22; the
            // remaining 8 fail at the session read, so 22 is returned.
            int totalUsedLen = 0;
            int readOffset = offset;
            int totalRecLenLimit = length;
            while (totalRecLenLimit > 0) {
                // 1. read header
                ushort headerV = 0;
                if (!BufferUtil.ReadUInt16(readBuffer, ref readOffset, ref totalRecLenLimit, out headerV)) {
                    return totalUsedLen;
                }
                // A wrong marker aborts the whole read with -1 instead of trying to resynchronise.
                if (headerV != myHeadInt) {
                    // packet error
                    Log("net error: header error!!!!!!!");
                    return -1;
                }

                // 2. bodyLen
                ushort bodyLen = 0;
                if (!BufferUtil.ReadUInt16(readBuffer, ref readOffset, ref totalRecLenLimit, out bodyLen)) {
                    return totalUsedLen;
                }

                // 3. msgType
                int msgTagType = 0;
                if (!BufferUtil.ReadInt(readBuffer, ref readOffset, ref totalRecLenLimit, out msgTagType)) {
                    return totalUsedLen;
                }

                // 4. msg session
                int session = 0;
                if (!BufferUtil.ReadInt(readBuffer, ref readOffset, ref totalRecLenLimit, out session)) {
                    return totalUsedLen;
                }

                // 5. body
                if (bodyLen > totalRecLenLimit) {
                    return totalUsedLen;
                }

				object msgData = null;

				try {
					var seg = new ArraySegment<byte>(readBuffer, readOffset, bodyLen);
					// Tag bits are masked off so the serializer sees the same type value that Send
					// passes to it.
					msgData = NetMessageRegister.Instance.Deserialize(msgTagType & TYPE_MASK, seg);
				}catch(Exception e) {
					LogError(e, "deserialize error, msgtype: {0}", msgTagType);
					return -1;
				}

                readOffset += bodyLen;
                totalRecLenLimit -= bodyLen;
                // 12 is the receive header size: 2 marker + 2 length + 4 tag type + 4 session.
                totalUsedLen += bodyLen + 12;

				var msg = new NetMessage();
				msg.msgTagType = msgTagType;
				msg.session = session;
				msg.data = msgData;

				NetMessageQueue mq = myNetMessageQueue;
				if(mq != null) {
					mq.Push(msg);
				}

				// reset the heart beat
				if (msg.isReply || msgTagType == HeartBeat.HEART_BEAT_TYPE) {
					myHeartBeat.OnReceiveMessage();
				}
            } // end read
            return totalUsedLen;
        }

        public void Destroy() {
            myClient.Destroy();
            myClient = null;
			myConnected = false;

			myNetMessageQueue.UnRegisterListener();
            myNetMessageQueue = null;
        }

        public bool IsConnected { get { return myConnected; } }

        public void Connect(string ip, int port) {
            myClient.Connect(ip, port);
        }

        public void Disconnect() {
            myClient.Close();
        }

        public void Send(int handle, int msgTagType, int msgSession, object msgData) {
            // The body is serialized first at offset 16 because the header needs its length. The
            // buffer is passed by ref, so the header goes into whatever array the serializer
            // leaves in data. Null data gives serLen 0 and a header-only 16-byte packet.
            var data = InternalSendPool.GetBuffer();
            int headerOffset = 16;
            int serLen = NetMessageRegister.Instance.Serialize(ref data, headerOffset, msgTagType & TYPE_MASK, msgData);

            BufferUtil.WriteUInt16(data, 0, myHeadInt);
            BufferUtil.WriteUInt16(data, 2, (ushort)(serLen));
            BufferUtil.WriteInt(data, 4, handle);
            BufferUtil.WriteInt(data, 8, msgTagType);
            BufferUtil.WriteInt(data, 12, msgSession);
            myClient.Send(data, serLen + 16);
        }

		public void Update() {
			if(myNetMessageQueue != null) {
				myNetMessageQueue.Update();
			}
		}
    }
}
