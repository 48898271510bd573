// Stand-in for NGUI's UIScrollView: the view stays where the scroll view started and the content is moved under it (no dragging).
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
	public UIWidget.Pivot contentPivot = UIWidget.Pivot.TopLeft;

	private bool hasorigin;
	private Vector3 origin;

	public UIPanel panel
	{
		get { return GetComponent<UIPanel>(); }
	}

	internal Vector3 ViewCenter
	{
		get
		{
			if (!hasorigin)
			{
				origin = transform.localPosition;
				hasorigin = true;
			}
			return origin;
		}
	}

	// Puts the contentPivot point of the content's bounds on the same point of the view.
	public void ResetPosition()
	{
		Vector3 center = ViewCenter;
		Vector2 min, max;
		if (!GetContentBounds(out min, out max))
		{
			transform.localPosition = center;
			return;
		}
		UIPanel p = panel;
		Vector2 view = p != null ? p.GetViewSize() : new Vector2(Screen.width, Screen.height);
		Vector2 po = UIWidget.PivotOffset(contentPivot);
		float vx = center.x + (po.x - 0.5f) * view.x;
		float vy = center.y + (po.y - 0.5f) * view.y;
		float cx = min.x + po.x * (max.x - min.x);
		float cy = min.y + po.y * (max.y - min.y);
		transform.localPosition = new Vector3(vx - cx, vy - cy, center.z);
	}

	private bool GetContentBounds(out Vector2 min, out Vector2 max)
	{
		min = new Vector2(float.MaxValue, float.MaxValue);
		max = new Vector2(float.MinValue, float.MinValue);
		bool found = false;
		foreach (UIWidget w in GetComponentsInChildren<UIWidget>(false))
		{
			if (w.gameObject == gameObject)
			{
				continue;
			}
			Vector3 pos = PositionIn(transform, w.transform);
			Vector2 po = UIWidget.PivotOffset(w.rawPivot);
			float left = pos.x - po.x * w.rawWidth;
			float bottom = pos.y - po.y * w.height;
			min = new Vector2(Mathf.Min(min.x, left), Mathf.Min(min.y, bottom));
			max = new Vector2(Mathf.Max(max.x, left + w.rawWidth), Mathf.Max(max.y, bottom + w.height));
			found = true;
		}
		return found;
	}

	// Position of t in the local space of one of its ancestors (scales applied, rotations ignored).
	internal static Vector3 PositionIn(Transform ancestor, Transform t)
	{
		if (t == ancestor)
		{
			return Vector3.zero;
		}
		Vector3 p = t.localPosition;
		for (Transform c = t.parent; c != null && c != ancestor; c = c.parent)
		{
			p = Vector3.Scale(p, c.localScale) + c.localPosition;
		}
		return p;
	}
}
