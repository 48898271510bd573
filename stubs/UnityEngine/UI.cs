// Stand-in for the Unity engine's UnityEngine.UI namespace, which the game imports; nothing is drawn (no Unity here).
namespace UnityEngine.UI
{
	public class Graphic : Behaviour
	{
		public Color color { get; set; } = Color.white;
	}
}
