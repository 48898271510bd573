// Stand-in for NGUI's UICenterOnChild: moves the scroll view above it so that its nearest child sits in the view's centre.
using UnityEngine;

public class UICenterOnChild : MonoBehaviour
{
	public void Recenter()
	{
		UIScrollView sv = null;
		for (Transform t = transform; t != null && sv == null; t = t.parent)
		{
			sv = t.GetComponent<UIScrollView>();
		}
		if (sv == null)
		{
			return;
		}

		Vector3 center = sv.ViewCenter;
		Transform svtrans = sv.transform;
		bool found = false;
		float bestdist = float.MaxValue;
		Vector3 bestpos = Vector3.zero;
		for (int i = 0; i < transform.childCount; i++)
		{
			Transform child = transform.GetChild(i);
			if (!child.gameObject.activeInHierarchy)
			{
				continue;
			}
			Vector3 pos = svtrans.localPosition + UIScrollView.PositionIn(svtrans, child);
			float dx = pos.x - center.x;
			float dy = pos.y - center.y;
			float dist = dx * dx + dy * dy;
			if (dist < bestdist)
			{
				bestdist = dist;
				bestpos = pos;
				found = true;
			}
		}
		if (!found)
		{
			return;
		}
		Vector3 lp = svtrans.localPosition;
		svtrans.localPosition = new Vector3(lp.x + center.x - bestpos.x, lp.y + center.y - bestpos.y, lp.z);
	}
}
