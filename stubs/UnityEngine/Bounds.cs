// Stand-in for the Unity engine's Bounds (no Unity here).
namespace UnityEngine
{
	public struct Bounds
	{
		private Vector3 m_center;
		private Vector3 m_extents;

		public Bounds(Vector3 center, Vector3 size)
		{
			m_center = center;
			m_extents = size * 0.5f;
		}

		public Vector3 center { get => m_center; set => m_center = value; }
		public Vector3 extents { get => m_extents; set => m_extents = value; }
		public Vector3 size { get => m_extents * 2f; set => m_extents = value * 0.5f; }
		public Vector3 min { get => m_center - m_extents; set => SetMinMax(value, max); }
		public Vector3 max { get => m_center + m_extents; set => SetMinMax(min, value); }

		public void SetMinMax(Vector3 min, Vector3 max)
		{
			m_extents = (max - min) * 0.5f;
			m_center = min + m_extents;
		}

		public bool Contains(Vector3 point)
		{
			Vector3 lo = min, hi = max;
			return point.x >= lo.x && point.x <= hi.x && point.y >= lo.y && point.y <= hi.y && point.z >= lo.z && point.z <= hi.z;
		}


		public override string ToString() => "Center: " + m_center + ", Extents: " + m_extents;
	}
}
