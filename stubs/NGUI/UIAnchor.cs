// Stand-in for NGUI's UIAnchor (the project's copy, with a public AnchorUpdate): keeps its object at a side of the screen plus a pixel offset.
using UnityEngine;

public class UIAnchor : MonoBehaviour
{
	public enum Side
	{
		BottomLeft,
		Left,
		TopLeft,
		Top,
		TopRight,
		Right,
		BottomRight,
		Bottom,
		Center,
	}

	public Camera uiCamera = null;
	public Side side = Side.Center;
	public bool runOnlyOnce = true;
	public Vector2 pixelOffset = Vector2.zero;

	void Update()
	{
		AnchorUpdate();
		if (runOnlyOnce)
		{
			enabled = false;
		}
	}

	public void AnchorUpdate()
	{
		float x = (side == Side.BottomLeft || side == Side.Left || side == Side.TopLeft) ? 0f
			: (side == Side.BottomRight || side == Side.Right || side == Side.TopRight) ? Screen.width : Screen.width * 0.5f;
		float y = (side == Side.BottomLeft || side == Side.Bottom || side == Side.BottomRight) ? 0f
			: (side == Side.TopLeft || side == Side.Top || side == Side.TopRight) ? Screen.height : Screen.height * 0.5f;
		Vector3 screen = new Vector3(x + pixelOffset.x, y + pixelOffset.y, 0f);

		Camera cam = uiCamera != null ? uiCamera : UICamera.mainCamera;
		if (cam != null)
		{
			Vector3 world = cam.ScreenToWorldPoint(screen);
			world.z = transform.position.z;
			transform.position = world;
		}
		else
		{
			// Without a camera one unit is one pixel, with the origin at the screen's centre.
			transform.localPosition = new Vector3(screen.x - Screen.width * 0.5f, screen.y - Screen.height * 0.5f, transform.localPosition.z);
		}
	}
}
