// Stand-in for NGUI's UIWidget: colour, size in pixels, pivot and the collider sized to it (no renderer).
using UnityEngine;

public class UIWidget : UIRect
{
	public enum Pivot
	{
		TopLeft,
		Top,
		TopRight,
		Left,
		Center,
		Right,
		BottomLeft,
		Bottom,
		BottomRight,
	}

	[SerializeField] protected Color mColor = Color.white;
	[SerializeField] protected Pivot mPivot = Pivot.Center;
	[SerializeField] protected int mWidth = 100;
	[SerializeField] protected int mHeight = 100;

	public bool autoResizeBoxCollider = false;

	public Color color
	{
		get { return mColor; }
		set { mColor = value; }
	}

	public override float alpha
	{
		get { return mColor.a; }
		set { mColor.a = value; }
	}

	public int height
	{
		get { return mHeight; }
	}

	// (0,0) is the bottom-left corner, (1,1) the top-right one.
	internal static Vector2 PivotOffset(Pivot pivot)
	{
		float x = (pivot == Pivot.TopLeft || pivot == Pivot.Left || pivot == Pivot.BottomLeft) ? 0f
			: (pivot == Pivot.TopRight || pivot == Pivot.Right || pivot == Pivot.BottomRight) ? 1f : 0.5f;
		float y = (pivot == Pivot.BottomLeft || pivot == Pivot.Bottom || pivot == Pivot.BottomRight) ? 0f
			: (pivot == Pivot.TopLeft || pivot == Pivot.Top || pivot == Pivot.TopRight) ? 1f : 0.5f;
		return new Vector2(x, y);
	}

	protected void SetHeight(int value)
	{
		mHeight = value;
		if (autoResizeBoxCollider)
		{
			ResizeCollider();
		}
	}

	/// <summary>
	/// Only a BoxCollider2D is sized in this stub; NGUI's widget sizes a 3D BoxCollider as well.
	/// </summary>
	public void ResizeCollider()
	{
		BoxCollider2D box = GetComponent<BoxCollider2D>();
		if (box == null)
		{
			return;
		}
		Vector2 po = PivotOffset(mPivot);
		box.size = new Vector2(mWidth, mHeight);
		box.offset = new Vector2((0.5f - po.x) * mWidth, (0.5f - po.y) * mHeight);
	}
}
