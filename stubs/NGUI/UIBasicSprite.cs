// Stand-in for NGUI's UIBasicSprite: a widget with a fill amount (no renderer).
using UnityEngine;

public class UIBasicSprite : UIWidget
{
	[SerializeField] private float mFillAmount = 1f;

	public float fillAmount
	{
		get { return mFillAmount; }
		set { mFillAmount = Mathf.Clamp01(value); }
	}
}
