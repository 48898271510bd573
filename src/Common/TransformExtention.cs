/*
 * Collects components from the descendants and toggles a transform's GameObject.
 */
using UnityEngine;
using System.Collections.Generic;

public static class TransformExtention
{
	/// <summary>
	/// 子孫すべてのTを集める（自分自身のものは含まない）
	/// </summary>
	public static List<T> GetAllChildren<T>(this Transform self, bool includeInactive) where T : Component
	{
		List<T> children = new List<T>();
		foreach (Transform child in self)
		{
			// GetComponentsInChildren includes each child itself, so only self's own components
			// are left out.
			children.AddRange(child.GetComponentsInChildren<T>(includeInactive));
		}
		return children;
	}

	public static void SetActive(this Transform self, bool value)
	{
		self.gameObject.SetActive(value);
	}
}
