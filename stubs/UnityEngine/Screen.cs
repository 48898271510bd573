// Stand-in for the Unity engine's Screen (no Unity here; the host sets the size).
namespace UnityEngine
{
	public static class Screen
	{
		public static int width { get; private set; } = 640;
		public static int height { get; private set; } = 1136;
		public static float dpi { get; set; } = 326f;

		public static void SetResolution(int width, int height, bool fullscreen)
		{
			Screen.width = width;
			Screen.height = height;
		}
	}
}
