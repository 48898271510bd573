// Stand-in for NGUI's UIRect: cached transform and GameObject, the parent rect and alpha; nothing is anchored (no renderer).
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
	public Transform cachedTransform
	{
		get { return transform; }
	}

	public GameObject cachedGameObject
	{
		get { return gameObject; }
	}

	public UIRect parent
	{
		get
		{
			for (Transform t = cachedTransform.parent; t != null; t = t.parent)
			{
				UIRect rect = t.GetComponent<UIRect>();
				if (rect != null)
				{
					return rect;
				}
			}
			return null;
		}
	}

	public abstract float alpha { get; set; }

	public void UpdateAnchors()
	{
	}
}
