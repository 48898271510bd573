// Stand-in for the studio's banner of its other escape games shown on the title (no network).
using UnityEngine;

public class AdEscapeBaner : MonoBehaviour
{
	public bool IsShow { get; private set; }

	public void Init()
	{
	}

	public void Show()
	{
		IsShow = true;
	}

	public void Hide()
	{
		IsShow = false;
	}
}
