/*
 * Tests the TCP client against a raw loopback TcpListener that plays the server. The constructor
 * opens the listener on a port the OS picks and creates the client. Its callback records each
 * event with the thread that ran it, and hands replies to NetRpc. It then connects, accepts the
 * peer socket and pumps Update until CONNECTED. Each test then writes and reads the wire format by
 * hand through ReadRequest and Frame. The tests cover request framing and replies out of order, a
 * push split over two reads, a bad header, a missed heartbeat reply, and a serializer round trip
 * of nested, polymorphic and custom-formatted members.
 */
using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using GFrameCore;
using GodNetClient;
using GodNetClient.NetCore;
using MessagePack;
using MessagePack.Formatters;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Each value equals what the matching class returns from GetOpCode.
    /// </summary>
    [OpCode]
    public enum TestOpCode : ushort { TestMsg = 65001, TestItem = 65002, TestBigItem = 65003 }

    [MessagePackObject]
    public class TestMsg : RequestData
    {
        [Key(0)] public string Name;
        [Key(1)] public List<TestItem> Items;
        /// <summary>
        /// Typed as the base GSerializable, so reading back a TestItem here needs the concrete type
        /// to be kept.
        /// </summary>
        [Key(2)] public GSerializable Any;
        [Key(3)] public Vector3 Pos;
        [Key(4)] public Quaternion Rot;
        [Key(5)] public TestPacked Packed;
        public override ushort GetOpCode() => 65001;
    }

    [MessagePackObject]
    public class TestItem : GSerializable
    {
        [Key(0)] public int Id;
        public override ushort GetOpCode() => 65002;
    }

    [MessagePackObject]
    public class TestBigItem : TestItem
    {
        /// <summary>
        /// Key 1 follows the base's key 0. In TestMsg.Items it comes back as a TestBigItem, not a
        /// TestItem.
        /// </summary>
        [Key(1)] public long Count;
        public override ushort GetOpCode() => 65003;
    }

    // no [MessagePackObject]: only its hand-written formatter can serialize it
    public struct TestPacked { public int A; public int B; }

    public sealed class TestPackedFormatter : IMessagePackFormatter<TestPacked>
    {
        public int Serialize(ref byte[] bytes, int offset, TestPacked value, IFormatterResolver resolver)
            => MessagePackBinary.WriteInt64(ref bytes, offset, ((long)value.A << 32) | (uint)value.B);

        public TestPacked Deserialize(byte[] bytes, int offset, IFormatterResolver resolver, out int readSize)
        {
            long v = MessagePackBinary.ReadInt64(bytes, offset, out readSize);
            // The arithmetic shift returns A with its sign, and the truncating cast returns B:
            // 0xFFFFFFFF00000005 gives -1 and 5.
            return new TestPacked { A = (int)(v >> 32), B = (int)v };
        }
    }

    public static class TestSerializer
    {
        // MessagePack's CompositeResolver takes its registration once per process (the stand-in server's GameData.Load may have made it)
        static TestSerializer()
        {
            if (NetMessageRegister.Instance.Serializer == null) NetMessageRegister.Instance.SetupSerializer(new NetMessageSerializer(new AutoMPG.RootSerializer()));
        }
        /// <summary>
        /// Calling this empty method runs the static constructor, so the serializer exists before
        /// the first message.
        /// </summary>
        public static void Ensure() { }
    }

    public class NetCoreTests : IDisposable
    {
        /// <summary>
        /// The tag the tests give to server pushes. The client reports it back as the message's
        /// type.
        /// </summary>
        const int Push = 5001;
        readonly TcpListener myServer = new TcpListener(IPAddress.Loopback, 0);
        readonly List<(NetMessageType type, NetMessage msg, int thread)> myEvents = new List<(NetMessageType, NetMessage, int)>();
        readonly IGodNetClient myClient;
        readonly NetRpc myRpc;
        Socket myPeer;

        public NetCoreTests()
        {
            TestSerializer.Ensure();
            myServer.Start();
            // Heartbeats go out every 50 ms and give up after 1000 ms. The heartbeat test depends
            // on that timeout, because the peer never answers.
            myClient = GodNetClientFactory.CreateTcpClient(new NetConfig { heartBeatInterval = 50, heartBeatTimeout = 1000 }, new RecBuffer(4096), (type, msg) =>
            {
                myEvents.Add((type, msg, Thread.CurrentThread.ManagedThreadId));
                // Only replies go to NetRpc, which matches them to RPC callbacks. myRpc is
                // assigned after this lambda is made, so the lambda must not run before then.
                if (msg != null && msg.isReply) myRpc.ProcessMsg(msg);
            });
            myRpc = new NetRpc(myClient);
            myClient.Connect("127.0.0.1", ((IPEndPoint)myServer.LocalEndpoint).Port);
            // Blocks until the client's connection arrives.
            myPeer = myServer.AcceptSocket();
            Pump(() => myEvents.Exists(e => e.type == NetMessageType.CONNECTED));
        }

        public void Dispose()
        {
            myClient.Destroy();
            myPeer.Close();
            myServer.Stop();
        }

        void Pump(Func<bool> done)
        {
            // Calls the client's Update every 5 ms until done is true, failing after 5 seconds.
            // Events are delivered only through this Update.
            for (var end = DateTime.Now.AddSeconds(5); !done(); Thread.Sleep(5))
            {
                Assert.True(DateTime.Now < end, "timed out");
                myClient.Update();
            }
        }

        byte[] ReadExactly(int n)
        {
            var buf = new byte[n];
            // Receive can return fewer bytes than asked for, so it loops until all n have arrived.
            for (int got = 0; got < n; got += myPeer.Receive(buf, got, n - got, SocketFlags.None)) { }
            return buf;
        }

        // a request as the client frames it: F0F0, body length, handle, tag, session, body (big-endian)
        (int handle, int tag, int session, object body) ReadRequest()
        {
            byte[] h;
            // The 16-byte header holds the magic at 0, the body length at 2, the handle at 4, the
            // tag at 8 and the session at 12. A heartbeat is a bare header, 16 bytes with tag 13,
            // so it is skipped whole.
            do h = ReadExactly(16); while (BinaryPrimitives.ReadInt32BigEndian(h.AsSpan(8)) == 13); // heartbeats
            Assert.Equal(0xF0F0, BinaryPrimitives.ReadUInt16BigEndian(h));
            // The length field is 16 bits, so a body is at most 65535 bytes.
            var body = ReadExactly(BinaryPrimitives.ReadUInt16BigEndian(h.AsSpan(2)));
            return (BinaryPrimitives.ReadInt32BigEndian(h.AsSpan(4)), BinaryPrimitives.ReadInt32BigEndian(h.AsSpan(8)),
                BinaryPrimitives.ReadInt32BigEndian(h.AsSpan(12)), NetMessageRegister.Instance.Deserialize(0, new ArraySegment<byte>(body)));
        }

        // a message as the server frames it: F0F0, body length, tag, session, body
        static byte[] Frame(int tag, int session, GSerializable body, ushort header = 0xF0F0)
        {
            var seg = NetMessageRegister.Instance.Serialize(0, body);
            // The server's header is 12 bytes: magic, length, tag and session, with no handle. The
            // header parameter lets a test send a wrong magic.
            var data = new byte[12 + seg.Count];
            BinaryPrimitives.WriteUInt16BigEndian(data, header);
            BinaryPrimitives.WriteUInt16BigEndian(data.AsSpan(2), (ushort)seg.Count);
            BinaryPrimitives.WriteInt32BigEndian(data.AsSpan(4), tag);
            BinaryPrimitives.WriteInt32BigEndian(data.AsSpan(8), session);
            seg.AsSpan().CopyTo(data.AsSpan(12));
            return data;
        }

        [Fact]
        public void RequestsAreFramedAndRepliesReachTheirCallbacks()
        {
            var got = new Dictionary<string, (object data, int ec)>();
            myRpc.RPC(7, 2032, new TestMsg { Name = "first" }, (data, ec) => got["first"] = (data, ec));
            // Both requests use handle 7 and get different sessions, which is what lets the
            // replies find their callbacks.
            myRpc.RPC(7, 2033, new TestMsg { Name = "second" }, (data, ec) => got["second"] = (data, ec));
            var first = ReadRequest();
            var second = ReadRequest();
            Assert.Equal(7, first.handle);
            Assert.Equal(NetCore.Tag(2032, TAG_SOURCE.CONNECTION, TAG_SIGN.REQUEST), first.tag);
            Assert.Equal("first", ((TestMsg)first.body).Name);
            Assert.NotEqual(first.session, second.session);

            // the reply carries the request's temporary id as its type and the error code as its session
            myPeer.Send(Frame(NetCore.Tag(second.session, TAG_SOURCE.CONNECTION, TAG_SIGN.RESPONSE), 1103, new TestItem { Id = 2 }));
            myPeer.Send(Frame(NetCore.Tag(first.session, TAG_SOURCE.CONNECTION, TAG_SIGN.RESPONSE), ErrCode.EC_Success, null));
            Pump(() => got.Count == 2);
            Assert.Equal(1103, got["second"].ec);
            Assert.Equal(2, ((TestItem)got["second"].data).Id);
            // A success reply with no body reaches its callback as (null, 0).
            Assert.Equal((null, 0), got["first"]);
        }

        [Fact]
        public void PushesReachTheListenerOnUpdateAlsoWhenSplitAcrossReads()
        {
            var frame = Frame(Push, 0, new TestItem { Id = 9 });
            // The split after 7 bytes falls inside the 12-byte header. The pauses make the client
            // see two separate reads.
            myPeer.Send(frame, 0, 7, SocketFlags.None);
            Thread.Sleep(100);
            myPeer.Send(frame, 7, frame.Length - 7, SocketFlags.None);
            Thread.Sleep(100);
            // Nothing may be reported before Update runs, even once the whole frame has arrived.
            Assert.DoesNotContain(myEvents, e => e.type == NetMessageType.MESSAGE);
            Pump(() => myEvents.Exists(e => e.type == NetMessageType.MESSAGE));
            var push = myEvents.Find(e => e.type == NetMessageType.MESSAGE);
            Assert.Equal((Push, false, 9), (push.msg.type, push.msg.isReply, ((TestItem)push.msg.data).Id));
            // The callback ran on the test thread, inside Update.
            Assert.Equal(Thread.CurrentThread.ManagedThreadId, push.thread);
        }

        [Fact]
        public void ABadHeaderClosesTheConnection()
        {
            myPeer.Send(Frame(Push, 0, new TestItem(), 0xABCD));
            // A frame with magic 0xABCD disconnects the client without delivering its body.
            Pump(() => myEvents.Exists(e => e.type == NetMessageType.DISCONNECTED));
            Assert.DoesNotContain(myEvents, e => e.type == NetMessageType.MESSAGE);
            Assert.False(myClient.IsConnected);
            // Receive returns 0 once the client has closed. The 5-second timeout makes Receive
            // throw instead of blocking forever if the client never closes.
            myPeer.ReceiveTimeout = 5000;
            while (myPeer.Receive(new byte[16]) > 0) { } // heartbeats until the client closes
        }

        [Fact]
        public void TheHeartbeatGivesUpWhenNothingComesBack()
        {
            // The first thing the client sends is a heartbeat. It is never answered, so the client
            // disconnects after its timeout.
            var beat = ReadExactly(16);
            Assert.Equal(13, BinaryPrimitives.ReadInt32BigEndian(beat.AsSpan(8)));
            Pump(() => myEvents.Exists(e => e.type == NetMessageType.DISCONNECTED));
        }

        [Fact]
        public void NestedMessagesRoundTripThroughTheSerializer()
        {
            // The message mixes a list holding a base item and a subtype, a base-typed field,
            // Unity structs, and a struct with its own formatter.
            var msg = new TestMsg
            {
                Name = "n",
                Items = new List<TestItem> { new TestItem { Id = 1 }, new TestBigItem { Id = 2, Count = 1L << 40 } },
                Any = new TestItem { Id = 3 },
                Pos = new Vector3(1, 2, 3),
                Rot = new Quaternion(0, 0, 1, 0),
                Packed = new TestPacked { A = -1, B = 5 },
            };
            var seg = NetMessageRegister.Instance.Serialize(0, msg);
            var back = (TestMsg)NetMessageRegister.Instance.Deserialize(0, new ArraySegment<byte>(seg.ToArray()));
            Assert.Equal("n", back.Name);
            Assert.Equal(1, back.Items[0].Id);
            // The cast succeeds only if the subtype survived, and 1 << 40 only if the long was
            // kept.
            Assert.Equal(1L << 40, ((TestBigItem)back.Items[1]).Count);
            Assert.Equal(3, ((TestItem)back.Any).Id);
            Assert.Equal((msg.Pos, msg.Rot), (back.Pos, back.Rot));
            Assert.Equal((-1, 5), (back.Packed.A, back.Packed.B));
        }
    }
}
