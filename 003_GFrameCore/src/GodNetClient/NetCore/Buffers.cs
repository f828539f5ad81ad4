using System;
using System.Runtime.InteropServices;

namespace GodNetClient.NetCore {
	/// <summary>
	/// The receive buffer shared with AsioTcpClient: the array lives on the pinned heap, so bufPtr
	/// stays the address of buffer[0] for the buffer's whole life.
	/// </summary>
	public class RecBuffer {
		public readonly byte[] buffer;
		public readonly IntPtr bufPtr;

		public RecBuffer(int len) {
			buffer = GC.AllocateArray<byte>(len, true);
			bufPtr = Marshal.UnsafeAddrOfPinnedArrayElement(buffer, 0);
		}

		public int Len { get { return buffer.Length; } }
	}

	/// <summary>
	/// Packet fields are big-endian (network byte order): 0xF0F0 goes out as F0 F0, the int 1 as
	/// 00 00 00 01. The server writes and reads the same way.
	/// </summary>
	public static class BufferUtil {
		// reads at offset if remaining holds enough bytes, then moves offset on and remaining down
		public static bool ReadUInt16(byte[] buf, ref int offset, ref int remaining, out ushort value) {
			if (remaining < 2) {
				value = 0;
				return false;
			}
			value = (ushort)((buf[offset] << 8) | buf[offset + 1]);
			offset += 2;
			remaining -= 2;
			return true;
		}

		public static bool ReadInt(byte[] buf, ref int offset, ref int remaining, out int value) {
			if (remaining < 4) {
				value = 0;
				return false;
			}
			value = (buf[offset] << 24) | (buf[offset + 1] << 16) | (buf[offset + 2] << 8) | buf[offset + 3];
			offset += 4;
			remaining -= 4;
			return true;
		}

		public static void WriteUInt16(byte[] buf, int offset, ushort value) {
			buf[offset] = (byte)(value >> 8);
			buf[offset + 1] = (byte)value;
		}

		public static void WriteInt(byte[] buf, int offset, int value) {
			buf[offset] = (byte)(value >> 24);
			buf[offset + 1] = (byte)(value >> 16);
			buf[offset + 2] = (byte)(value >> 8);
			buf[offset + 3] = (byte)value;
		}
	}

	/// <summary>
	/// One send buffer per thread (the main thread sends requests, the socket's thread heartbeats),
	/// reused by the next send on that thread.
	/// </summary>
	public static class InternalSendPool {
		const int PREFER_BUF_SIZE = 65536;

		[ThreadStatic]
		static byte[] sBuffer;

		public static byte[] GetBuffer() {
			if (sBuffer == null) {
				sBuffer = new byte[PREFER_BUF_SIZE];
			}
			return sBuffer;
		}
	}
}
