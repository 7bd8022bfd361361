// Stand-in for ProudNet's message classes: Message (the bytes of one RMI, written and read in
// order), Marshaler (reads and writes the argument types the generated proxies and stubs use),
// ByteArray and ReceivedMessage (a message as a stub receives it).
using System;
using System.Buffers.Binary;
using System.Text;

namespace Nettention.Proud
{
	/// <summary>
	/// A growing byte buffer with a read position. Numbers are little-endian; a bool is one
	/// byte; a string is its UTF-8 byte count (int) followed by the bytes; an RmiID is two bytes.
	/// A read that would pass the end fails, returns false and leaves the position as it was.
	/// </summary>
	public class Message
	{
		byte[] data;
		int length;
		int readOffset;

		public Message()
		{
			data = new byte[64];
		}

		internal Message(byte[] bytes, int offset, int count)
		{
			data = new byte[Math.Max(count, 1)];
			Buffer.BlockCopy(bytes, offset, data, 0, count);
			length = count;
		}

		/// <summary>The number of bytes written.</summary>
		public int Length
		{
			get { return length; }
		}

		/// <summary>Where the next read starts.</summary>
		public int ReadOffset
		{
			get { return readOffset; }
			set { readOffset = value; }
		}

		internal byte[] Data
		{
			get { return data; }
		}

		Span<byte> Grow(int count)
		{
			if (length + count > data.Length)
			{
				Array.Resize(ref data, Math.Max(data.Length * 2, length + count));
			}
			Span<byte> span = new Span<byte>(data, length, count);
			length += count;
			return span;
		}

		bool Take(int count, out ReadOnlySpan<byte> span)
		{
			if (count < 0 || readOffset + count > length)
			{
				span = ReadOnlySpan<byte>.Empty;
				return false;
			}
			span = new ReadOnlySpan<byte>(data, readOffset, count);
			readOffset += count;
			return true;
		}

		public void Write(RmiID value)
		{
			BinaryPrimitives.WriteUInt16LittleEndian(Grow(2), (ushort)value);
		}

		public void Write(int value)
		{
			BinaryPrimitives.WriteInt32LittleEndian(Grow(4), value);
		}

		public void Write(bool value)
		{
			Grow(1)[0] = (byte)(value ? 1 : 0);
		}

		/// <summary>A null string is written as an empty one.</summary>
		public void Write(string value)
		{
			byte[] bytes = Encoding.UTF8.GetBytes(value ?? string.Empty);
			Write(bytes.Length);
			bytes.CopyTo(Grow(bytes.Length));
		}

		public bool Read(out RmiID value)
		{
			ReadOnlySpan<byte> span;
			value = 0;
			if (!Take(2, out span))
				return false;
			value = (RmiID)BinaryPrimitives.ReadUInt16LittleEndian(span);
			return true;
		}

		public bool Read(out int value)
		{
			ReadOnlySpan<byte> span;
			value = 0;
			if (!Take(4, out span))
				return false;
			value = BinaryPrimitives.ReadInt32LittleEndian(span);
			return true;
		}

		public bool Read(out bool value)
		{
			ReadOnlySpan<byte> span;
			value = false;
			if (!Take(1, out span))
				return false;
			value = span[0] != 0;
			return true;
		}

		/// <summary>A failed read gives an empty string, never null.</summary>
		public bool Read(out string value)
		{
			value = string.Empty;
			int start = readOffset;
			int count;
			ReadOnlySpan<byte> span;
			if (!Read(out count) || !Take(count, out span))
			{
				readOffset = start;
				return false;
			}
			value = Encoding.UTF8.GetString(span);
			return true;
		}
	}

	/// <summary>
	/// Writes and reads RMI arguments; the generated code calls these for every argument.
	/// </summary>
	public static class Marshaler
	{
		public static void Write(Message msg, int value)
		{
			msg.Write(value);
		}

		public static void Write(Message msg, bool value)
		{
			msg.Write(value);
		}

		public static void Write(Message msg, string value)
		{
			msg.Write(value);
		}

		public static bool Read(Message msg, out int value)
		{
			return msg.Read(out value);
		}

		public static bool Read(Message msg, out bool value)
		{
			return msg.Read(out value);
		}

		public static bool Read(Message msg, out string value)
		{
			return msg.Read(out value);
		}
	}

	/// <summary>
	/// A block of bytes handed to the join and P2P member events (the server's reply, a group's
	/// custom field). This stand-in sends none, so they are always empty.
	/// </summary>
	public class ByteArray
	{
		readonly byte[] bytes = new byte[0];

		public int Count
		{
			get { return bytes.Length; }
		}
	}

	/// <summary>
	/// A received RMI message with who sent it and whether the server relayed it from a peer.
	/// </summary>
	public class ReceivedMessage
	{
		readonly Message message;
		readonly HostID remoteHostID;
		readonly bool isRelayed;

		internal ReceivedMessage(Message message, HostID remoteHostID, bool isRelayed)
		{
			this.message = message;
			this.remoteHostID = remoteHostID;
			this.isRelayed = isRelayed;
		}

		public Message ReadOnlyMessage
		{
			get { return message; }
		}

		public HostID RemoteHostID
		{
			get { return remoteHostID; }
		}

		public bool IsRelayed
		{
			get { return isRelayed; }
		}
	}
}
