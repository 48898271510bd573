// Stand-in for NGUI's UIPanel: alpha and the view size, which without clipping is the whole screen (no renderer).
using UnityEngine;

public class UIPanel : UIRect
{
	public override float alpha { get; set; } = 1f;

	public Vector2 GetViewSize()
	{
		return new Vector2(Screen.width, Screen.height);
	}
}
