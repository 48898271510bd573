// Stand-in for NGUI's UIGrid: lays its active children out in one row, cellWidth apart.
using UnityEngine;

public class UIGrid : MonoBehaviour
{
	public float cellWidth = 200f;

	public void AddChild(Transform trans)
	{
		if (trans == null)
		{
			return;
		}
		trans.SetParent(transform, true);
		Reposition();
	}

	// The first child sits at the grid's origin; the others follow rightwards.
	public void Reposition()
	{
		int x = 0;
		for (int i = 0; i < transform.childCount; i++)
		{
			Transform t = transform.GetChild(i);
			if (!t.gameObject.activeSelf)
			{
				continue;
			}
			t.localPosition = new Vector3(cellWidth * x, 0f, t.localPosition.z);
			x++;
		}
	}
}
