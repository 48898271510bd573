// Stand-in for the Unity engine's SystemLanguage (no Unity here).
namespace UnityEngine
{
	public enum SystemLanguage
	{
		Japanese = 22
	}
}
