// Stand-in for the Unity engine's Input, Touch and TouchPhase: the host sets them for the next frame (no Unity here).
namespace UnityEngine
{
	public enum TouchPhase
	{
		Began,
		Moved,
		Stationary,
		Ended
	}

	public struct Touch
	{
		public Vector2 position { get; set; }

		public TouchPhase phase { get; set; }
	}

	public static class Input
	{
		internal static Touch[] pending;
		internal static bool pendingButton;
		private static bool button;
		private static bool previous;

		public static Touch[] touches { get; private set; } = new Touch[0];

		public static int touchCount
		{
			get { return touches.Length; }
		}

		public static Vector3 mousePosition { get; internal set; }

		public static Touch GetTouch(int index)
		{
			return touches[index];
		}

		public static bool GetMouseButton(int index)
		{
			// Only button 0 is tracked here, so the right and middle buttons always read false,
			// unlike Unity.
			return index == 0 && button;
		}

		public static bool GetMouseButtonDown(int index)
		{
			return index == 0 && button && !previous;
		}

		public static bool GetMouseButtonUp(int index)
		{
			return index == 0 && !button && previous;
		}

		internal static void NextFrame()
		{
			touches = pending ?? new Touch[0];
			pending = null;
			previous = button;
			button = pendingButton;
		}

		internal static void Reset()
		{
			touches = new Touch[0];
			pending = null;
			pendingButton = button = previous = false;
			mousePosition = Vector3.zero;
		}
	}
}
