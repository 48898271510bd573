using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 使い回すオブジェクトのプール（タップエフェクト）
/// An instance counts as free again once it has been deactivated.
/// </summary>
public class ObjectPool : MonoBehaviour
{
	static ObjectPool instance;

	Dictionary<GameObject, List<GameObject>> pools = new Dictionary<GameObject, List<GameObject>>();

	/// <summary>
	/// Takes the pool in the scene.
	/// </summary>
	public static void PoolCheck()
	{
		if (instance == null)
		{
			instance = FindObjectOfType<ObjectPool>();
		}
	}

	/// <summary>
	/// An active instance of prefab: a free one from the pool, or a new one.
	/// </summary>
	public static GameObject GetGameObject(GameObject prefab)
	{
		PoolCheck();
		return instance.Get(prefab);
	}

	GameObject Get(GameObject prefab)
	{
		List<GameObject> pool;
		if (!pools.TryGetValue(prefab, out pool))
		{
			pool = new List<GameObject>();
			pools.Add(prefab, pool);
		}
		// Instances destroyed elsewhere leave the pool.
		pool.RemoveAll(obj => obj == null);
		GameObject free = pool.Find(obj => !obj.activeSelf);
		if (free == null)
		{
			free = Instantiate(prefab, transform);
			pool.Add(free);
		}
		free.SetActive(true);
		return free;
	}
}
