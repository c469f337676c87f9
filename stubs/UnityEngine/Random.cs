// Stand-in for Unity's Random: a seeded xorshift128 generator whose state can be saved and restored.
using System;

namespace UnityEngine
{
	public static class Random
	{
		[Serializable]
		public struct State
		{
			internal uint s0, s1, s2, s3;
		}

		static State current;

		static Random() { InitState(Environment.TickCount); }

		public static State state { get { return current; } set { current = value; } }

		public static void InitState(int seed)
		{
			uint s = (uint)seed;
			current.s0 = Mix(ref s);
			current.s1 = Mix(ref s);
			current.s2 = Mix(ref s);
			current.s3 = Mix(ref s);
		}

		static uint Mix(ref uint s)
		{
			uint z = s += 0x9E3779B9u;
			z = (z ^ (z >> 16)) * 0x85EBCA6Bu;
			z = (z ^ (z >> 13)) * 0xC2B2AE35u;
			return z ^ (z >> 16);
		}

		static uint Next()
		{
			uint t = current.s0 ^ (current.s0 << 11);
			current.s0 = current.s1;
			current.s1 = current.s2;
			current.s2 = current.s3;
			current.s3 = current.s3 ^ (current.s3 >> 19) ^ t ^ (t >> 8);
			return current.s3;
		}

		public static float value { get { return (Next() & 0x7FFFFF) / (float)0x7FFFFF; } }

		public static float Range(float min, float max) { return min + (max - min) * value; }

		public static int Range(int min, int max)
		{
			if (max <= min) return min;
			return min + (int)(Next() % (uint)(max - min));
		}

		public static Vector2 insideUnitCircle
		{
			get {
				float angle = Range(0f, 2f * (float)Math.PI), r = (float)Math.Sqrt(value);
				return new Vector2((float)Math.Cos(angle) * r, (float)Math.Sin(angle) * r);
			}
		}

		public static Vector3 onUnitSphere
		{
			get {
				float z = Range(-1f, 1f), angle = Range(0f, 2f * (float)Math.PI), r = (float)Math.Sqrt(1f - z * z);
				return new Vector3((float)Math.Cos(angle) * r, (float)Math.Sin(angle) * r, z);
			}
		}

		public static Vector3 insideUnitSphere { get { return onUnitSphere * (float)Math.Pow(value, 1.0 / 3.0); } }
	}
}
