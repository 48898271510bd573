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

		/// <summary>
		/// Read-only here; Unity lets center and size be set.
		/// </summary>
		public Vector3 center => m_center;
		public Vector3 size => m_extents * 2f;
		public Vector3 min => m_center - m_extents;
		public Vector3 max => m_center + m_extents;

		public override string ToString() => "Center: " + m_center + ", Extents: " + m_extents;
	}
}
