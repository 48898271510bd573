using UnityEngine;
using UnityEngine.SceneManagement;

public static class SceneMerge
{
	const string stageprefix = "Stage";

	/// <summary>
	/// "Stage05" gives 5; a scene that is not a stage gives 0.
	/// </summary>
	public static int GetActiveSceneID()
	{
		string scenename = SceneManager.GetActiveScene().name;
		int id = 0;
		if (scenename.StartsWith(stageprefix))
		{
			int.TryParse(scenename.Substring(stageprefix.Length), out id);
		}
		return id;
	}

	public static string GetActiveSceneID(string prefix)
	{
		return PublicMethod.StringBuild(prefix, GetActiveSceneID());
	}

	public static string GetActiveSceneID(string prefix, string format)
	{
		return PublicMethod.StringBuild(prefix, GetActiveSceneID().ToString(format));
	}

	/// <summary>
	/// "Stage" and two digits, and a scene of that name can be loaded.
	/// </summary>
	public static bool IsStage(string scenename)
	{
		return scenename.Length == stageprefix.Length + 2
			&& scenename.StartsWith(stageprefix)
			&& char.IsDigit(scenename[stageprefix.Length])
			&& char.IsDigit(scenename[stageprefix.Length + 1])
			&& Application.CanStreamedLevelBeLoaded(scenename);
	}
}
