// Framing of this ProudNet stand-in's TCP link (no counterpart in the real library). Each frame is
// a 4-byte little-endian length of the rest, a kind byte, two host ids (4 bytes each) and the
// payload; for an RMI the payload is exactly the bytes the Marshaler wrote into the Message.
using System;
using System.Buffers.Binary;
using System.IO;

namespace Nettention.Proud
{
	internal enum FrameKind : byte
	{
		/// <summary>Client to server, first frame: payload is the 16-byte protocol version.</summary>
		Hello = 1,
		/// <summary>Server to client: a = the client's new HostID.</summary>
		Welcome,
		/// <summary>Server to client: the protocol versions differ; the server then closes.</summary>
		Refuse,
		/// <summary>Client to server: a = target host. Server to client: a = sender, b = 1 when relayed.</summary>
		Rmi,
		/// <summary>Server to client: a = member, b = group, payload = member count (int).</summary>
		MemberJoin,
		/// <summary>Server to client: a = member, b = group, payload = member count (int).</summary>
		MemberLeave,
	}

	internal struct Frame
	{
		public FrameKind kind;
		public HostID a;
		public HostID b;
		public byte[] payload;
	}

	internal static class Wire
	{
		const int HeaderAfterLength = 1 + 4 + 4;

		/// <summary>Writes one frame in a single write. The caller serialises writes to the stream.</summary>
		public static void Write(Stream stream, FrameKind kind, HostID a, HostID b, byte[] payload, int count)
		{
			byte[] buffer = new byte[4 + HeaderAfterLength + count];
			BinaryPrimitives.WriteInt32LittleEndian(new Span<byte>(buffer, 0, 4), HeaderAfterLength + count);
			buffer[4] = (byte)kind;
			BinaryPrimitives.WriteInt32LittleEndian(new Span<byte>(buffer, 5, 4), (int)a);
			BinaryPrimitives.WriteInt32LittleEndian(new Span<byte>(buffer, 9, 4), (int)b);
			if (count > 0)
				Buffer.BlockCopy(payload, 0, buffer, 4 + HeaderAfterLength, count);
			stream.Write(buffer, 0, buffer.Length);
			stream.Flush();
		}

		public static byte[] IntPayload(int value)
		{
			byte[] bytes = new byte[4];
			BinaryPrimitives.WriteInt32LittleEndian(bytes, value);
			return bytes;
		}

		public static int ReadIntPayload(byte[] payload)
		{
			return BinaryPrimitives.ReadInt32LittleEndian(payload);
		}

		/// <summary>Reads one frame; false when the stream ended.</summary>
		public static bool Read(Stream stream, out Frame frame)
		{
			frame = new Frame();
			byte[] lengthBytes = new byte[4];
			if (!ReadExactly(stream, lengthBytes))
				return false;
			int length = BinaryPrimitives.ReadInt32LittleEndian(lengthBytes);
			if (length < HeaderAfterLength)
				throw new IOException("bad frame length " + length);
			byte[] rest = new byte[length];
			if (!ReadExactly(stream, rest))
				return false;
			frame.kind = (FrameKind)rest[0];
			frame.a = (HostID)BinaryPrimitives.ReadInt32LittleEndian(new ReadOnlySpan<byte>(rest, 1, 4));
			frame.b = (HostID)BinaryPrimitives.ReadInt32LittleEndian(new ReadOnlySpan<byte>(rest, 5, 4));
			frame.payload = new byte[length - HeaderAfterLength];
			Buffer.BlockCopy(rest, HeaderAfterLength, frame.payload, 0, frame.payload.Length);
			return true;
		}

		static bool ReadExactly(Stream stream, byte[] buffer)
		{
			int done = 0;
			while (done < buffer.Length)
			{
				int n = stream.Read(buffer, done, buffer.Length - done);
				if (n <= 0)
					return false;
				done += n;
			}
			return true;
		}
	}
}
