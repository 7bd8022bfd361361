// Stand-in for the Unity engine's Random: one seeded generator shared by the game.
using System;

namespace UnityEngine
{
	public static class Random
	{
		static int s_Seed = Environment.TickCount;
		static System.Random s_Generator = new System.Random(s_Seed);
		static readonly object s_Lock = new object();

		public static int seed
		{
			get { return s_Seed; }
			set
			{
				lock (s_Lock)
				{
					s_Seed = value;
					s_Generator = new System.Random(value);
				}
			}
		}

		static float NextFloat()
		{
			lock (s_Lock) return (float)s_Generator.NextDouble();
		}

		// A float from min to max, both ends included.
		public static float Range(float min, float max)
		{
			float t;
			lock (s_Lock) t = (float)(s_Generator.Next(0, 0x1000001) / (double)0x1000000);
			return min + (max - min) * t;
		}

		// An int from min up to but not including max (min when they meet).
		public static int Range(int min, int max)
		{
			if (max <= min) return min;
			lock (s_Lock) return s_Generator.Next(min, max);
		}

		public static float value { get { return Range(0f, 1f); } }

		public static Vector3 insideUnitSphere
		{
			get
			{
				Vector3 p;
				do
				{
					p = new Vector3(NextFloat() * 2f - 1f, NextFloat() * 2f - 1f, NextFloat() * 2f - 1f);
				} while (p.sqrMagnitude > 1f);
				return p;
			}
		}

		public static Vector2 insideUnitCircle
		{
			get
			{
				Vector2 p;
				do
				{
					p = new Vector2(NextFloat() * 2f - 1f, NextFloat() * 2f - 1f);
				} while (p.sqrMagnitude > 1f);
				return p;
			}
		}

		public static Quaternion rotation
		{
			get { return Quaternion.Euler(Range(0f, 360f), Range(0f, 360f), Range(0f, 360f)); }
		}
	}
}
