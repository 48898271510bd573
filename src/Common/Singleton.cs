using UnityEngine;

/// <summary>
/// シーンに一つだけ置くコンポーネントの基底
/// Instance does not create one; it is null until such a component exists.
/// </summary>
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
	static T instance;

	public static T Instance
	{
		get
		{
			if (instance == null)
			{
				instance = FindObjectOfType<T>();
			}
			return instance;
		}
	}

	/// <summary>
	/// The first one stays; a later duplicate removes itself and gets false.
	/// </summary>
	protected bool CheckInstance()
	{
		if (instance == null)
		{
			instance = this as T;
			return true;
		}
		if (instance == this)
		{
			return true;
		}
		Destroy(this);
		return false;
	}
}
