// Stand-in for NGUI's UIAnchor (the project's copy, with a public AnchorUpdate): keeps the pixel offset it is given; nothing is placed.
using UnityEngine;

public class UIAnchor : MonoBehaviour
{
	public bool runOnlyOnce = true;
	public Vector2 pixelOffset = Vector2.zero;

	public void AnchorUpdate()
	{
	}
}
