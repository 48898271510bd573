// Stand-in for NGUI's UIPanel: alpha and the view size of its clipping region (no renderer).
using UnityEngine;

public class UIPanel : UIRect
{
	public enum Clipping
	{
		None,
		SoftClip,
	}

	[SerializeField] private float mAlpha = 1f;
	[SerializeField] private Clipping mClipping = Clipping.None;
	[SerializeField] private Vector2 mClipSize = new Vector2(300f, 200f);

	public override float alpha
	{
		get { return mAlpha; }
		set { mAlpha = Mathf.Clamp01(value); }
	}

	// Without clipping the panel sees the whole screen.
	public Vector2 GetViewSize()
	{
		if (mClipping != Clipping.None)
		{
			return mClipSize;
		}
		return new Vector2(Screen.width, Screen.height);
	}
}
