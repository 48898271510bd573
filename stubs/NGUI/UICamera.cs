// Stand-in for NGUI's UICamera: the UI cameras in use, and a tap (press and release on the same collider) sent as OnClick.
using System.Collections.Generic;
using UnityEngine;

public class UICamera : MonoBehaviour
{
	private static readonly List<UICamera> list = new List<UICamera>();

	private GameObject pressed;

	public static Camera mainCamera
	{
		get
		{
			list.RemoveAll(c => c == null);
			return list.Count > 0 ? list[0].cachedCamera : null;
		}
	}

	public Camera cachedCamera
	{
		get { return GetComponent<Camera>(); }
	}

	void OnEnable()
	{
		if (!list.Contains(this))
		{
			list.Add(this);
		}
	}

	void OnDisable()
	{
		list.Remove(this);
	}

	void Update()
	{
		list.RemoveAll(c => c == null);
		// Only the first UI camera reads the input, so one tap makes one click.
		if (list.Count == 0 || list[0] != this)
		{
			return;
		}

		bool down = false;
		bool up = false;
		Vector3 pos = Input.mousePosition;
		if (Input.touchCount > 0)
		{
			Touch touch = Input.GetTouch(0);
			pos = touch.position;
			down = touch.phase == TouchPhase.Began;
			up = touch.phase == TouchPhase.Ended;
		}
		else
		{
			down = Input.GetMouseButtonDown(0);
			up = Input.GetMouseButtonUp(0);
		}

		if (down)
		{
			pressed = Raycast(pos);
		}
		if (up)
		{
			GameObject hit = Raycast(pos);
			if (hit != null && hit == pressed)
			{
				hit.SendMessage("OnClick");
			}
			pressed = null;
		}
	}

	private GameObject Raycast(Vector3 screenpos)
	{
		Camera cam = cachedCamera;
		if (cam == null)
		{
			return null;
		}
		Vector3 world = cam.ScreenToWorldPoint(screenpos);
		Collider2D hit = Physics2D.OverlapPoint(new Vector2(world.x, world.y));
		return hit != null ? hit.gameObject : null;
	}
}
