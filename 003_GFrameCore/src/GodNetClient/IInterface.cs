using System;

namespace GodNetClient
{
    public interface IGodNetClient
    {
        // message queue to recevie network event and data
        NetMessageQueue MessageQueue { get; }

        // whether the network is connected
        bool IsConnected { get; }

        // connect the net service
        void Connect(string ip, int port);

        // disconnect the net service
        void Disconnect();

        // send message
        void Send(int handle, int msgType, int msgSession, object msgData);

        // update net message queue
        void Update();

        // destroy the net service
        void Destroy();
    }

    /// <summary>
    /// In this layer's implementation, msgType is passed but ignored.
    /// </summary>
    public interface INetMessageSerializer
    {
        /// <summary>
        /// Here the segment lives in a per-thread buffer that is reused by the next call.
        /// </summary>
        ArraySegment<byte> Serialize(int msgType, object obj);

        /// <summary>
        /// Returns the number of bytes written at offset; ref lets the callee swap in a larger
        /// array.
        /// </summary>
        int Serialize(ref byte[] buffer, int offset, int msgType, object obj);

        object Deserialize(int msgType, ArraySegment<byte> seg);
    }
}
