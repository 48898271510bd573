// Stand-in for the Unity engine's colliders, layers and physics queries over axis-aligned boxes (no Unity here).
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public struct LayerMask
	{
		internal static readonly string[] names = new string[32];

		public int value { get; set; }

		public static implicit operator LayerMask(int value)
		{
			return new LayerMask { value = value };
		}

		public static int NameToLayer(string layerName)
		{
			return System.Array.IndexOf(names, layerName);
		}

		public static string LayerToName(int layer)
		{
			return layer >= 0 && layer < 32 ? names[layer] ?? "" : "";
		}

		public static int GetMask(params string[] layerNames)
		{
			return layerNames.Select(NameToLayer).Where(i => i >= 0).Aggregate(0, (m, i) => m | (1 << i));
		}

		internal static void Reset()
		{
			System.Array.Clear(names, 0, names.Length);
			names[0] = "Default";
			names[1] = "TransparentFX";
			names[2] = "Ignore Raycast";
			names[4] = "Water";
			names[5] = "UI";
		}

		static LayerMask()
		{
			Reset();
		}
	}

	public struct Ray
	{
		public Ray(Vector3 origin, Vector3 direction)
		{
			this.origin = origin;
			this.direction = direction;
		}

		public Vector3 origin { get; set; }

		public Vector3 direction { get; set; }
	}

	public struct RaycastHit
	{
		public Collider collider { get; internal set; }

		public Transform transform
		{
			get { return collider != null ? collider.transform : null; }
		}
	}

	public struct RaycastHit2D
	{
		public Collider2D collider { get; internal set; }

		public Transform transform
		{
			get { return collider != null ? collider.transform : null; }
		}
	}

	public class Collider2D : Behaviour
	{
		public Vector2 offset { get; set; }

		public virtual Bounds bounds
		{
			get { return new Bounds(transform.position + (Vector3)offset, Vector3.zero); }
		}

		public bool OverlapPoint(Vector2 point)
		{
			Bounds b = bounds;
			return point.x >= b.min.x && point.x <= b.max.x && point.y >= b.min.y && point.y <= b.max.y;
		}
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size { get; set; } = Vector2.one;

		public override Bounds bounds
		{
			get
			{
				// Rotation is ignored here: the box keeps its unrotated size, while Unity's bounds
				// enclose the rotated box.
				Vector3 s = transform.lossyScale;
				Vector3 c = transform.TransformPoint(offset);
				return new Bounds(new Vector3(c.x, c.y, transform.position.z), new Vector3(Mathf.Abs(size.x * s.x), Mathf.Abs(size.y * s.y), 0f));
			}
		}
	}

	public class Collider : Component
	{
		public bool enabled { get; set; } = true;

		public virtual Bounds bounds
		{
			get { return new Bounds(transform.position, Vector3.zero); }
		}
	}

	public static class Physics2D
	{
		internal static IEnumerable<Collider2D> Live()
		{
			return EngineLoop.objects.ToArray().Where(g => !g.destroyed && g.activeInHierarchy)
				.SelectMany(g => g.GetComponents<Collider2D>()).Where(c => c.enabled && c.gameObject.layer != 2);
		}

		/// <summary>The collider under the point; of several, the one with the lowest z.</summary>
		public static Collider2D OverlapPoint(Vector2 point)
		{
			return Live().Where(c => c.OverlapPoint(point)).OrderBy(c => c.transform.position.z).FirstOrDefault();
		}

		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance)
		{
			var best = new RaycastHit2D();
			float bestd = float.PositiveInfinity;
			foreach (Collider2D c in Live())
			{
				Bounds b = c.bounds;
				if (Slab(origin.x, direction.x, b.min.x, b.max.x, out float t0x, out float t1x)
					&& Slab(origin.y, direction.y, b.min.y, b.max.y, out float t0y, out float t1y))
				{
					float t0 = Mathf.Max(0f, Mathf.Max(t0x, t0y));
					float t1 = Mathf.Min(t1x, t1y);
					if (t0 <= t1 && t0 <= distance && t0 < bestd)
					{
						bestd = t0;
						best = new RaycastHit2D { collider = c };
					}
				}
			}
			return best;
		}

		internal static bool Slab(float o, float d, float min, float max, out float t0, out float t1)
		{
			if (Mathf.Abs(d) < 1e-8f)
			{
				t0 = float.NegativeInfinity;
				t1 = float.PositiveInfinity;
				return o >= min && o <= max;
			}
			float a = (min - o) / d, b = (max - o) / d;
			t0 = Mathf.Min(a, b);
			t1 = Mathf.Max(a, b);
			return t1 >= 0f;
		}
	}

	public static class Physics
	{
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit();
			float bestd = float.PositiveInfinity;
			Vector3 o = ray.origin, d = ray.direction;
			// Unlike Unity's default layer mask, this also hits colliders on the Ignore Raycast
			// layer.
			foreach (Collider c in EngineLoop.objects.ToArray().Where(g => !g.destroyed && g.activeInHierarchy).SelectMany(g => g.GetComponents<Collider>()))
			{
				if (!c.enabled) continue;
				Bounds b = c.bounds;
				if (Physics2D.Slab(o.x, d.x, b.min.x, b.max.x, out float ax, out float bx)
					&& Physics2D.Slab(o.y, d.y, b.min.y, b.max.y, out float ay, out float by)
					&& Physics2D.Slab(o.z, d.z, b.min.z, b.max.z, out float az, out float bz))
				{
					// Clamping t0 to zero makes a box that contains the origin a hit at distance
					// zero, whereas Unity's 3D raycast does not report colliders the ray starts
					// inside.
					float t0 = Mathf.Max(0f, Mathf.Max(ax, Mathf.Max(ay, az)));
					float t1 = Mathf.Min(bx, Mathf.Min(by, bz));
					if (t0 <= t1 && t0 <= maxDistance && t0 < bestd)
					{
						bestd = t0;
						hitInfo = new RaycastHit { collider = c };
					}
				}
			}
			return hitInfo.collider != null;
		}
	}
}
