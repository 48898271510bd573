// Stand-in for 2D Toolkit's tk2dCamera: the zoom factor scales the orthographic size of the camera on its object.
using UnityEngine;

public class tk2dCamera : MonoBehaviour
{
	[SerializeField] private float zoomFactor = 1f;

	private float basesize = -1f;

	// A zoom of 2 halves the orthographic size the camera had at zoom 1.
	public float ZoomFactor
	{
		get { return zoomFactor; }
		set
		{
			Camera cam = GetComponent<Camera>();
			if (cam != null && basesize < 0f)
			{
				basesize = cam.orthographicSize * zoomFactor;
			}
			zoomFactor = value;
			if (cam != null)
			{
				cam.orthographicSize = basesize / zoomFactor;
			}
		}
	}
}
