// Stand-in for the Unity engine's Transform and RectTransform: hierarchy and local/world positions (no Unity here).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		internal Transform parentT;
		internal readonly List<Transform> children = new List<Transform>();

		public Vector3 localPosition { get; set; }

		public Quaternion localRotation { get; set; } = Quaternion.identity;

		public Vector3 localScale { get; set; } = Vector3.one;

		public Transform parent
		{
			get { return parentT; }
			set { SetParent(value, true); }
		}

		public void SetParent(Transform p, bool worldPositionStays)
		{
			if (p == this) return;
			Vector3 world = position;
			Vector3 scale = lossyScale;
			bool wasActive = gameObject.activeInHierarchy;
			if (parentT != null) parentT.children.Remove(this);
			parentT = p;
			if (p != null) p.children.Add(this);
			if (worldPositionStays)
			{
				Vector3 ps = p != null ? p.lossyScale : Vector3.one;
				localScale = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
				position = world;
			}
			bool nowActive = gameObject.activeInHierarchy;
			if (!wasActive && nowActive) EngineLoop.Activate(gameObject);
			else if (wasActive && !nowActive) EngineLoop.Deactivate(gameObject, true);
		}

		private static float Div(float a, float b)
		{
			return b == 0f ? a : a / b;
		}

		/// <summary>
		/// A plain product of local scales up the chain; Unity's lossyScale also takes rotation
		/// into account.
		/// </summary>
		public Vector3 lossyScale
		{
			get
			{
				Vector3 s = localScale;
				Vector3 ps = parentT != null ? parentT.lossyScale : Vector3.one;
				return new Vector3(s.x * ps.x, s.y * ps.y, s.z * ps.z);
			}
		}

		public Vector3 position
		{
			get { return parentT == null ? localPosition : parentT.TransformPoint(localPosition); }
			set { localPosition = parentT == null ? value : parentT.InverseTransformPoint(value); }
		}

		/// <summary>Local point to world; rotation is not applied (the game only translates and scales).</summary>
		public Vector3 TransformPoint(Vector3 p)
		{
			Vector3 s = localScale;
			Vector3 l = new Vector3(p.x * s.x, p.y * s.y, p.z * s.z) + localPosition;
			return parentT == null ? l : parentT.TransformPoint(l);
		}

		/// <summary>
		/// Like TransformPoint, this ignores localRotation, which Unity's InverseTransformPoint
		/// applies. So position, and a SetParent that keeps world position, match Unity only where
		/// no rotation is set.
		/// </summary>
		public Vector3 InverseTransformPoint(Vector3 w)
		{
			Vector3 l = (parentT == null ? w : parentT.InverseTransformPoint(w)) - localPosition;
			Vector3 s = localScale;
			return new Vector3(Div(l.x, s.x), Div(l.y, s.y), Div(l.z, s.z));
		}

		public Transform root
		{
			get { return parentT == null ? this : parentT.root; }
		}

		public int childCount
		{
			get { return children.Count; }
		}

		public Transform GetChild(int index)
		{
			return children[index];
		}

		public Transform Find(string n)
		{
			Transform t = this;
			foreach (string part in n.Split('/'))
			{
				t = t.children.Find(c => c.name == part);
				if (t == null) return null;
			}
			return t;
		}

		public IEnumerator GetEnumerator()
		{
			return children.ToArray().GetEnumerator();
		}
	}

	public class RectTransform : Transform
	{
		public Vector2 sizeDelta { get; set; }
	}
}
