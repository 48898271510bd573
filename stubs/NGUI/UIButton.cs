// Stand-in for NGUI's UIButton: while enabled, a click runs its onClick delegates.
using System.Collections.Generic;
using UnityEngine;

public class UIButton : MonoBehaviour
{
	public List<EventDelegate> onClick = new List<EventDelegate>();

	// Disabling the button also turns off its collider, so it no longer takes taps.
	public bool isEnabled
	{
		get
		{
			if (!enabled)
			{
				return false;
			}
			Collider2D col = GetComponent<Collider2D>();
			return col == null || col.enabled;
		}
		set
		{
			Collider2D col = GetComponent<Collider2D>();
			if (col != null)
			{
				col.enabled = value;
			}
			enabled = value;
		}
	}

	void OnClick()
	{
		if (isEnabled)
		{
			EventDelegate.Execute(onClick);
		}
	}
}
