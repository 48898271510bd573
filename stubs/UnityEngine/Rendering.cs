// Stand-in for the Unity engine's renderers, sprites, cameras and canvases: state only, nothing is drawn (no Unity here).
namespace UnityEngine
{
	public struct Rect
	{
		/// <summary>
		/// x and y are dropped here, so every rect sits at zero with only its size kept; Unity
		/// keeps the position.
		/// </summary>
		public Rect(float x, float y, float width, float height)
		{
			this.width = width;
			this.height = height;
		}

		public float width { get; set; }

		public float height { get; set; }
	}

	public class Texture : Object
	{
	}

	public class Texture2D : Texture
	{
		/// <summary>
		/// Width and height are ignored here, whereas Unity creates a texture of that size.
		/// </summary>
		public Texture2D(int width, int height)
		{
		}
	}

	public class Material : Object
	{
	}

	public sealed class Sprite : Object
	{
		public Bounds bounds { get; private set; }

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100f)
		{
			var size = new Vector3(rect.width / pixelsPerUnit, rect.height / pixelsPerUnit, 0f);
			var center = new Vector3((0.5f - pivot.x) * size.x, (0.5f - pivot.y) * size.y, 0f);
			return new Sprite { bounds = new Bounds(center, size) };
		}
	}

	public class Renderer : Component
	{
		public bool enabled { get; set; } = true;

		public Material material { get; set; }

		public virtual Bounds bounds
		{
			get { return new Bounds(transform.position, Vector3.zero); }
		}
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite { get; set; }

		public Color color { get; set; } = Color.white;

		public override Bounds bounds
		{
			get
			{
				if (sprite == null) return base.bounds;
				Vector3 s = transform.lossyScale;
				Bounds b = sprite.bounds;
				return new Bounds(transform.TransformPoint(b.center), new Vector3(Mathf.Abs(b.size.x * s.x), Mathf.Abs(b.size.y * s.y), 0f));
			}
		}
	}

	public class TextMesh : Component
	{
		public string text { get; set; } = "";
	}

	/// <summary>An orthographic camera looking along +z: world units per pixel follow orthographicSize and Screen.height.</summary>
	public class Camera : Behaviour
	{
		public float orthographicSize { get; set; } = 5f;

		private float UnitsPerPixel
		{
			get { return 2f * orthographicSize / Screen.height; }
		}

		/// <summary>
		/// The camera's rotation is ignored here, unlike Unity.
		/// </summary>
		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			Vector3 c = transform.position;
			float u = UnitsPerPixel;
			return new Vector3(c.x + (position.x - Screen.width / 2f) * u, c.y + (position.y - Screen.height / 2f) * u, c.z + position.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 c = transform.position;
			float u = UnitsPerPixel;
			return new Vector3((position.x - c.x) / u + Screen.width / 2f, (position.y - c.y) / u + Screen.height / 2f, position.z - c.z);
		}

		public Ray ScreenPointToRay(Vector3 position)
		{
			Vector3 p = ScreenToWorldPoint(new Vector3(position.x, position.y, 0f));
			return new Ray(p, Vector3.forward);
		}
	}

	public class Canvas : Behaviour
	{
		public Camera worldCamera { get; set; }

		public float scaleFactor { get; set; } = 1f;

		/// <summary>
		/// Does nothing here, whereas Unity brings all canvas layouts up to date.
		/// </summary>
		public static void ForceUpdateCanvases()
		{
		}
	}

	public static class RectTransformUtility
	{
		public static Vector2 WorldToScreenPoint(Camera cam, Vector3 worldPoint)
		{
			return cam == null ? (Vector2)worldPoint : (Vector2)cam.WorldToScreenPoint(worldPoint);
		}
	}

	public class ScriptableObject : Object
	{
		public ScriptableObject()
		{
		}

		public static T CreateInstance<T>() where T : ScriptableObject
		{
			return (T)CreateInstance(typeof(T));
		}

		public static ScriptableObject CreateInstance(System.Type type)
		{
			var so = (ScriptableObject)System.Activator.CreateInstance(type, true);
			EngineLoop.FillSerialized(so);
			return so;
		}
	}
}
