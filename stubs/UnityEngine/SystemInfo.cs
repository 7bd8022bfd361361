// Stand-in for the Unity engine's SystemInfo: what the game reads about the device it runs on.
using System;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
	public static class SystemInfo
	{
		static string s_UniqueIdentifier;

		public static string deviceName { get { return Environment.MachineName; } }
		public static string operatingSystem { get { return RuntimeInformation.OSDescription; } }

		// The same for every run on one machine and user.
		public static string deviceUniqueIdentifier
		{
			get
			{
				if (s_UniqueIdentifier == null)
				{
					byte[] hash = SHA1.HashData(Encoding.UTF8.GetBytes(Environment.MachineName + "/" + Environment.UserName));
					StringBuilder sb = new StringBuilder();
					foreach (byte b in hash) sb.Append(b.ToString("x2"));
					s_UniqueIdentifier = sb.ToString();
				}
				return s_UniqueIdentifier;
			}
		}
	}
}
