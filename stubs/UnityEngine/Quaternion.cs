// Stand-in for the Unity engine's Quaternion (no Unity here).
using System;

namespace UnityEngine
{
	public struct Quaternion
	{
		public float x;
		public float y;
		public float z;
		public float w;

		public Quaternion(float x, float y, float z, float w)
		{
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		public static Quaternion identity => new Quaternion(0f, 0f, 0f, 1f);

		// Unity applies z, then x, then y (degrees).
		public static Quaternion Euler(float x, float y, float z) => Axis(1, y) * Axis(0, x) * Axis(2, z);

		private static Quaternion Axis(int axis, float degrees)
		{
			double h = degrees * Mathf.Deg2Rad * 0.5;
			float s = (float)Math.Sin(h);
			float c = (float)Math.Cos(h);
			return new Quaternion(axis == 0 ? s : 0f, axis == 1 ? s : 0f, axis == 2 ? s : 0f, c);
		}

		public static Quaternion operator *(Quaternion a, Quaternion b)
		{
			return new Quaternion(
				a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
				a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}
	}
}
