// Stand-in for the Unity engine's TextAsset: a text or binary file loaded through Resources.
using System.Text;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		readonly byte[] m_Bytes;

		internal TextAsset(string name, byte[] bytes)
		{
			this.name = name;
			m_Bytes = bytes ?? new byte[0];
		}

		public byte[] bytes { get { return m_Bytes; } }

		public string text
		{
			get
			{
				// A UTF-8 byte order mark is not part of the text.
				int start = m_Bytes.Length >= 3 && m_Bytes[0] == 0xEF && m_Bytes[1] == 0xBB && m_Bytes[2] == 0xBF ? 3 : 0;
				return Encoding.UTF8.GetString(m_Bytes, start, m_Bytes.Length - start);
			}
		}

		public override string ToString() { return text; }
	}
}
