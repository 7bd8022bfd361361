// Stand-in for the Unity engine's Texture2D: a 2D image; LoadImage reads the size of PNG or JPEG
// data; nothing is decoded or drawn.
namespace UnityEngine
{
	public class Texture2D : Texture
	{
		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
		}

		// True when the data is a PNG or JPEG image whose size could be read.
		public bool LoadImage(byte[] data)
		{
			int w, h;
			if (data == null || !ReadImageSize(data, out w, out h)) return false;
			width = w;
			height = h;
			return true;
		}

		static bool ReadImageSize(byte[] d, out int w, out int h)
		{
			w = 0;
			h = 0;
			// PNG: the signature, then the IHDR chunk with big-endian width and height.
			if (d.Length >= 24 && d[0] == 0x89 && d[1] == 0x50 && d[2] == 0x4E && d[3] == 0x47)
			{
				w = (d[16] << 24) | (d[17] << 16) | (d[18] << 8) | d[19];
				h = (d[20] << 24) | (d[21] << 16) | (d[22] << 8) | d[23];
				return true;
			}
			// JPEG: walk the segments up to a start-of-frame marker.
			if (d.Length >= 4 && d[0] == 0xFF && d[1] == 0xD8)
			{
				int i = 2;
				while (i + 9 < d.Length)
				{
					if (d[i] != 0xFF) return false;
					byte marker = d[i + 1];
					int length = (d[i + 2] << 8) | d[i + 3];
					if (marker >= 0xC0 && marker <= 0xCF && marker != 0xC4 && marker != 0xC8 && marker != 0xCC)
					{
						h = (d[i + 5] << 8) | d[i + 6];
						w = (d[i + 7] << 8) | d[i + 8];
						return true;
					}
					i += 2 + length;
				}
			}
			return false;
		}
	}
}
