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

		public static Quaternion Euler(Vector3 euler) => Euler(euler.x, euler.y, euler.z);

		private static Quaternion Axis(int axis, float degrees)
		{
			double h = degrees * Mathf.Deg2Rad * 0.5;
			float s = (float)Math.Sin(h);
			float c = (float)Math.Cos(h);
			return new Quaternion(axis == 0 ? s : 0f, axis == 1 ? s : 0f, axis == 2 ? s : 0f, c);
		}

		public static float Dot(Quaternion a, Quaternion b) => a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w;

		public static Quaternion operator *(Quaternion a, Quaternion b)
		{
			return new Quaternion(
				a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
				a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		public static Vector3 operator *(Quaternion q, Vector3 v)
		{
			// v + 2w(u x v) + 2u x (u x v), u being the vector part
			float cx = q.y * v.z - q.z * v.y;
			float cy = q.z * v.x - q.x * v.z;
			float cz = q.x * v.y - q.y * v.x;
			float dx = q.y * cz - q.z * cy;
			float dy = q.z * cx - q.x * cz;
			float dz = q.x * cy - q.y * cx;
			return new Vector3(v.x + 2f * (q.w * cx + dx), v.y + 2f * (q.w * cy + dy), v.z + 2f * (q.w * cz + dz));
		}

		public static bool operator ==(Quaternion a, Quaternion b) => Dot(a, b) > 0.999999f;
		public static bool operator !=(Quaternion a, Quaternion b) => !(a == b);

		public override bool Equals(object other) => other is Quaternion q && x.Equals(q.x) && y.Equals(q.y) && z.Equals(q.z) && w.Equals(q.w);
		public override int GetHashCode() => HashCode.Combine(x, y, z, w);
	}
}
