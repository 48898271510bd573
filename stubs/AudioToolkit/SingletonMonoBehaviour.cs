// Stand-in for Audio Toolkit's SingletonMonoBehaviour<T>: the first instance that wakes up is the Instance.
using UnityEngine;

public abstract class SingletonMonoBehaviour<T> : MonoBehaviour where T : MonoBehaviour
{
	private static T instance;

	public static T Instance
	{
		get { return instance != null ? instance : null; }
	}

	protected virtual void Awake()
	{
		if (instance == null)
		{
			instance = this as T;
		}
	}
}
